// Stand-in for the Spine runtime (spine-csharp): animation tracks with queues and delays, End
// events, and the pieces the project's RotateTimeline builds on. The art is blank: every non-empty
// animation name exists with a length of 0 s.
using System;
using System.Collections.Generic;

namespace Spine
{
	public delegate void StartEndDelegate(AnimationState state, int trackIndex);

	public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

	public class AnimationState
	{
		class Track
		{
			public TrackEntry current;
			public readonly List<TrackEntry> queue = new List<TrackEntry>();
			public float idle;
		}

		readonly Dictionary<int, Track> tracks = new Dictionary<int, Track>();

		/// <summary>Raised for each entry that ends or is replaced, while it is still current.</summary>
		public event StartEndDelegate End;

		/// <summary>Animation events; blank art has none.</summary>
		public event EventDelegate Event;

		Track Get(int index)
		{
			if (!tracks.TryGetValue(index, out Track track)) tracks[index] = track = new Track();
			return track;
		}

		static TrackEntry NewEntry(string animationName, bool loop, float delay)
		{
			if (string.IsNullOrEmpty(animationName)) throw new ArgumentException("Animation not found: " + animationName, "animationName");
			return new TrackEntry(new Animation(animationName, 0f), loop, delay);
		}

		void Replace(int index, Track track, TrackEntry next)
		{
			if (track.current != null) End?.Invoke(this, index);
			track.current = next;
		}

		/// <summary>Plays the animation now, dropping what the track played and queued.</summary>
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = NewEntry(animationName, loop, 0);
			Track track = Get(trackIndex);
			track.queue.Clear();
			Replace(trackIndex, track, entry);
			return entry;
		}

		/// <summary>
		/// Queues after the last entry: a delay above 0 counts from the start of the one before, 0 or
		/// less from its end; on an empty track it starts after the delay.
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry entry = NewEntry(animationName, loop, delay);
			Track track = Get(trackIndex);
			if (track.current == null && track.queue.Count == 0)
			{
				track.idle = 0;
				if (delay <= 0)
				{
					track.current = entry;
					return entry;
				}
			}
			track.queue.Add(entry);
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return tracks.TryGetValue(trackIndex, out Track track) ? track.current : null;
		}

		public void Update(float delta)
		{
			foreach (var pair in new List<KeyValuePair<int, Track>>(tracks))
			{
				Track track = pair.Value;
				TrackEntry current = track.current;
				if (current == null)
				{
					if (track.queue.Count == 0) continue;
					track.idle += delta;
					if (track.idle < track.queue[0].delay) continue;
					track.current = track.queue[0];
					track.queue.RemoveAt(0);
					continue;
				}
				current.time += delta;
				if (track.queue.Count > 0)
				{
					TrackEntry next = track.queue[0];
					float start = next.delay > 0 ? next.delay : current.Animation.duration + next.delay;
					if (current.time < start) continue;
					track.queue.RemoveAt(0);
					next.time = current.time - start;
					Replace(pair.Key, track, next);
				}
				else if (!current.loop && current.time > current.Animation.duration)
					Replace(pair.Key, track, null);
			}
		}
	}

	public class TrackEntry
	{
		internal readonly bool loop;
		internal readonly float delay;
		internal float time;

		internal TrackEntry(Animation animation, bool loop, float delay)
		{
			Animation = animation;
			this.loop = loop;
			this.delay = delay;
		}

		public Animation Animation { get; private set; }

		public override string ToString() { return Animation.name; }
	}

	public class Animation
	{
		public readonly string name;
		public readonly float duration;

		public Animation(string name, float duration)
		{
			this.name = name;
			this.duration = duration;
		}

		/// <summary>The index of the first key, every step values, whose time is greater than target.</summary>
		public static int binarySearch(float[] values, float target, int step)
		{
			int low = 0, high = values.Length / step - 1;
			while (low < high)
			{
				int middle = (low + high) / 2;
				if (values[middle * step] > target) high = middle;
				else low = middle + 1;
			}
			return low * step;
		}
	}

	public class Event
	{
		readonly string eventName;

		public Event(string name, int intValue)
		{
			eventName = name;
			Int = intValue;
		}

		public int Int { get; private set; }

		public override string ToString() { return eventName; }
	}

	/// <summary>A timeline whose keys are eased by curves; none is set here, so the ease is linear.</summary>
	public abstract class CurveTimeline
	{
		protected CurveTimeline(int frameCount) { }

		public float GetCurvePercent(int frameIndex, float percent) { return percent; }

		public abstract void Apply(Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
	}

	public class Skeleton
	{
		public readonly List<Bone> bones = new List<Bone>();
	}

	public class Bone
	{
		public readonly BoneData data;
		public float rotation;

		/// <summary>Starts in the setup pose.</summary>
		public Bone(BoneData data)
		{
			this.data = data;
			rotation = data.rotation;
		}
	}

	public class BoneData
	{
		public readonly float rotation;

		public BoneData(float rotation) { this.rotation = rotation; }
	}
}

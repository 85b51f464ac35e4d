// Stand-in for the Unity engine: physics (box colliders, raycast, triggers), sound, Animator,
// particles and sprites. They hold state and act on it; nothing is drawn or heard.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 Center { get { return transform.position; } }
		internal virtual Vector3 HalfSize { get { return Vector3.zero; } }

		/// <summary>Overlap on x and y: a 2D game under an orthographic camera.</summary>
		internal bool Overlaps(Collider other)
		{
			Vector3 a = Center, b = other.Center, ha = HalfSize, hb = other.HalfSize;
			return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 Center { get { return transform.TransformPoint(center); } }

		internal override Vector3 HalfSize
		{
			get
			{
				Vector3 a = transform.TransformPoint(center - size / 2), b = transform.TransformPoint(center + size / 2);
				return new Vector3(Math.Abs(b.x - a.x) / 2, Math.Abs(b.y - a.y) / 2, Math.Abs(b.z - a.z) / 2);
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider on an active object whose layer is in the mask, where the ray
		/// crosses the collider's depth inside its x and y extent.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					if (!(c is Collider col) || !col.enabled || Math.Abs(ray.direction.z) < 1e-6f) continue;
					Vector3 center = col.Center, half = col.HalfSize;
					float t = (center.z - ray.origin.z) / ray.direction.z;
					Vector3 p = ray.origin + ray.direction * t;
					if (t < 0 || t > maxDistance || t >= best || Math.Abs(p.x - center.x) > half.x || Math.Abs(p.y - center.y) > half.y) continue;
					best = t;
					hitInfo = new RaycastHit { collider = col, point = p, distance = t };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		double started;

		/// <summary>Playing until the clip's length has passed, unless it loops.</summary>
		public bool isPlaying { get { return playing && clip != null && (loop || Time.now - started < clip.length); } }

		public void Play()
		{
			playing = true;
			started = Time.now;
		}

		public void Stop() { playing = false; }

		internal override void OnWake() { if (playOnAwake) Play(); }
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played.</summary>
		public string state;

		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		double started;

		/// <summary>Playing until its duration has passed, unless it loops.</summary>
		public bool isPlaying { get { return playing && (loop || Time.now - started < duration); } }

		public bool IsAlive(bool withChildren) { return isPlaying; }

		public void Play()
		{
			if (isPlaying) return;
			playing = true;
			started = Time.now;
		}

		public void Stop() { playing = false; }

		internal override void OnWake() { if (playOnAwake) Play(); }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

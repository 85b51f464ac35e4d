// Stand-in for the Spine runtime for Unity (spine-unity): SkeletonAnimation plays named animations
// of blank art, where every non-empty animation name exists and lasts 0 s.
using System;
using UnityEngine;

namespace Spine.Unity { }

/// <summary>Marks a field as naming a Spine animation (the inspector's picker); no effect here.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class SpineAnimation : Attribute
{
	public SpineAnimation() { }
	public SpineAnimation(string startsWith, string dataField) { }
}

public class SkeletonAnimation : MonoBehaviour
{
	readonly Spine.AnimationState animationState = new Spine.AnimationState();

	public bool loop;

	public Spine.AnimationState state { get { return animationState; } }

	/// <summary>Track 0's current animation name, or null; setting it plays it on track 0 with loop.</summary>
	public string AnimationName
	{
		get
		{
			Spine.TrackEntry entry = state.GetCurrent(0);
			return entry == null ? null : entry.Animation.name;
		}
		set { state.SetAnimation(0, value, loop); }
	}

	void Update()
	{
		state.Update(Time.deltaTime);
	}
}

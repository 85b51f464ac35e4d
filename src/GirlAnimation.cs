/*
 * Switches the Spine skeleton on this GameObject between a looping idle and a looping walk
 * animation, both on track 0, so each one replaces the other.
 */
using UnityEngine;

public class GirlAnimation : MonoBehaviour {

	[SpineAnimation]
	public string Await_animation;

	[SpineAnimation]
	public string Walk_animation;

	private SkeletonAnimation skeletonAnimation;
	// Use this for initialization

	void Awake () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	public void AwaitAnimation () {
		skeletonAnimation.state.SetAnimation(0, Await_animation, true);
	}

	public void WalkAnimation () {
		skeletonAnimation.state.SetAnimation(0, Walk_animation, true);
	}
}

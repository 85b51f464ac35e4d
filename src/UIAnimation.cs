/*
 * Wraps a Spine skeleton with four named animations on track 0: the light and dark holds loop, and
 * the two transitions play once.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour {

	[SpineAnimation]
	public string light_Animation;

	[SpineAnimation]
	public string lightToDark_Animation;

	[SpineAnimation]
	public string dark_Animation;

	[SpineAnimation]
	public string darkToLight_Animation;

	private SkeletonAnimation skeletonAnimation;

	/// <summary>
	/// Caches the skeleton component from this GameObject; the play methods depend on Awake having
	/// run.
	/// </summary>
	void Awake () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	public void PlayLightAnimation () {
		skeletonAnimation.state.SetAnimation(0, light_Animation, true);
	}

	public void PlayLightToDarkAnimation () {
		skeletonAnimation.state.SetAnimation(0, lightToDark_Animation, false);
	}

	public void PlayDarkAnimation () {
		skeletonAnimation.state.SetAnimation(0, dark_Animation, true);
	}

	public void PlayDarkToLightAnimation () {
		skeletonAnimation.state.SetAnimation(0, darkToLight_Animation, false);
	}
}

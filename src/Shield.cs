/*
 * Plays one of two Spine animations once, without looping, on track 0 of this object's
 * SkeletonAnimation; each call replaces what that track was playing.
 */
using UnityEngine;
using Spine.Unity;

public class Shield : MonoBehaviour {
	[SpineAnimation]public string appearAnimation;
	[SpineAnimation]public string disappearAnimation;

	private  SkeletonAnimation skeletonAnimation;

	private void Awake(){
		skeletonAnimation = GetComponent<SkeletonAnimation> ();
	}

	public void DoAppear(){
		skeletonAnimation.state.SetAnimation(0, appearAnimation, false);
	}

	public void DoDisappear(){
		skeletonAnimation.state.SetAnimation(0, disappearAnimation, false);
	}
}

/*
 * Holds the names of three Spine loading-screen animations and caches this object's
 * SkeletonAnimation in Awake; nothing here plays them.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class LoadingAnimation : MonoBehaviour {

	[SpineAnimation]public string FadeIn_animation;
	[SpineAnimation]public string Await_animation;
	[SpineAnimation]public string FadeOut_animation;

	private  SkeletonAnimation skeletonAnimation;

	void Awake () {
		skeletonAnimation = GetComponent<SkeletonAnimation> ();
	}
}

/*
 * Caches the Spine component in Awake so that Start can set the idle animation looping on track 0.
 */
using UnityEngine;

public class FeverTapAnimation : MonoBehaviour {

	[SpineAnimation("", "")]
	public string idleAnimation;
	[SpineAnimation("", "")]
	public string tapAnimation;

	SkeletonAnimation skeletonAnimation;
	
	void Awake () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}
	
    void Start () {
        skeletonAnimation.state.SetAnimation(0, idleAnimation, true);
    }
}

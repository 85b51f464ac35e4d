/*
 * Loops a Spine animation chosen from largeAnimation by the current and final size.
 */
using UnityEngine;
using Spine.Unity;

public class TouchareaAnimation : MonoBehaviour {

	[SpineAnimation("","")]
	public string[] largeAnimation;
	private  SkeletonAnimation skeletonAnimation;

	private void Awake()
	{
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	/// <summary>
	/// Size 0 always plays entry 0. With endSize 3 the entry is nowSize; with endSize 2 only
	/// nowSize 1 does anything, playing entry 3; with endSize 4, size 4 plays entry 3 and other
	/// sizes their own entry. Any other endSize leaves the animation unchanged.
	/// </summary>
	public void DoLarge(int nowSize,int endSize){
		if (nowSize == 0) {
			skeletonAnimation.state.SetAnimation (0,largeAnimation[nowSize], true);
		} else if (endSize == 3) {
			skeletonAnimation.state.SetAnimation (0,largeAnimation[nowSize], true);
		} else if (endSize == 2) {
			if (nowSize == 1) {
				skeletonAnimation.state.SetAnimation (0,largeAnimation[3], true);
			}
		} else if (endSize == 4) {
			if (nowSize == 4) {
				skeletonAnimation.state.SetAnimation (0,largeAnimation[3], true);
			} else {
				skeletonAnimation.state.SetAnimation (0,largeAnimation[nowSize], true);
			}
		}
	}
}

/*
 * Plays Spine appear and disappear animations once on track 0; the disappear animation starts
 * through a coroutine half a second after the call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class Skull : MonoBehaviour {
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
		// The delay runs on this object, so deactivating or destroying its GameObject within 0.5 s
		// cancels the disappear animation.
		StartCoroutine (WairAndDisappear (0.5f));
	}
	IEnumerator WairAndDisappear(float waitTime){
		yield return new WaitForSeconds (waitTime);

		skeletonAnimation.state.SetAnimation(0, disappearAnimation, false);

	}
}

using UnityEngine;

public class HitAnimation : MonoBehaviour {

	SkeletonAnimation skeletonAnimation;
	
	void Awake () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}
	
    //Set Attack Hit Animation and Then Destroy
    public void SetAnimation (string anim) {
        skeletonAnimation.state.SetAnimation(0, anim, false);
        // Destroyed 1.3 s after the call, whatever the animation's length.
        Destroy(this.gameObject, 1.3f);
    }
}

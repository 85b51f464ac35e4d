using UnityEngine;

public class Raptor : MonoBehaviour {

	public Raptor () {
	}

	// Use this for initialization
	public void Start () {
		SkeletonAnimation skeletonAnimation = GetComponent<SkeletonAnimation>();

        // Track 1 starts on "empty" so gungrab follows it after 2 seconds.
        skeletonAnimation.state.SetAnimation(1, "empty", false);
        skeletonAnimation.state.AddAnimation(1, "gungrab", false, 2); // Play after 2 seconds.
	}
}

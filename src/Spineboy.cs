/*
 * Logs Spine animation events and track ends for a character and queues a jump then a looping run;
 * clicking the collider restarts the jump followed by run.
 */
using UnityEngine;
using Spine;

public class Spineboy : MonoBehaviour {
    private SkeletonAnimation skeletonAnimation;

	public Spineboy () {
	}

	// Use this for initialization
	public void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();

		skeletonAnimation.state.Event += Event;
        skeletonAnimation.state.End += delegate(Spine.AnimationState state, int trackIndex) {
            Debug.Log("start: " + state.GetCurrent(trackIndex));
        };

        skeletonAnimation.state.AddAnimation(0, "jump", false, 2); // Play after 2 seconds.
        skeletonAnimation.state.AddAnimation(0, "run", true, 0); // Play after the jump.
    }

    public void Event (Spine.AnimationState state, int trackIndex, Spine.Event e) {
        Debug.Log(trackIndex + " " + state.GetCurrent(trackIndex) + ": event " + e + ", " + e.Int);
    }

    public void OnMouseDown () {
        // SetAnimation interrupts whatever is playing, so a click restarts the jump at once, and
        // run is queued to follow it.
        skeletonAnimation.state.SetAnimation(0, "jump", false);
        skeletonAnimation.state.AddAnimation(0, "run", true, 0);
    }
}

/*
 * Plays a treasure chest's Spine animations: an intro followed by a looping idle. On click it
 * plays a one-shot open, and 1.1 s later it hands off to TreasureHandler and removes the chest.
 */
using UnityEngine;
using System.Collections;

public class TreasureAnimation : MonoBehaviour {

	[SpineAnimation]
	public string idle_animation;

	[SpineAnimation]
	public string open_animation;

	private SkeletonAnimation skeletonAnimation;

	public TreasureHandler TH;

	void Awake () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
	}

	// Use this for initialization
	void Start () {
	
		// Waits 1.81 s before switching to the looping idle; started by name so that opening can stop it.
		StartCoroutine("WaitAndIdle", 1.81f);
	}

	IEnumerator WaitAndIdle(float time) {
		yield return new WaitForSeconds(time);

		IdleAnimation();
	}

	IEnumerator WaitAndOpenUIDestroy(float time) {
		yield return new WaitForSeconds(time);

		TH.OpenTreasure();

		Destroy (this.gameObject);
	}
	public void IdleAnimation () {
		skeletonAnimation.state.SetAnimation(0, idle_animation, true);
	}

	public void OpenAnimation () {
		// Stops the pending switch to idle, which would otherwise replace the open animation
		// partway through.
		StopCoroutine("WaitAndIdle");
		skeletonAnimation.state.SetAnimation(0, open_animation, false);

		StartCoroutine(WaitAndOpenUIDestroy (1.1f));
	}

	void OnMouseDown() {

		// Spawns the click-sound prefab loaded from Resources.
		Instantiate(Resources.Load("Sound/Click_Sound"));

		OpenAnimation ();
	}
}

/*
 * Switches the background music on this object's AudioSource between a bar clip and two battle
 * clips.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicHandler : MonoBehaviour {

	public AudioClip battleBGM;
	public AudioClip battle2BGM;
	public AudioClip barBGM;

	public AudioSource AS;

	void Awake () {
		AS = gameObject.GetComponent<AudioSource> ();
	}

	public void EnterBar(){
		AS.clip = barBGM;
		if (AS.isPlaying == false) {
			AS.Play();
		}
	}

	public void EnterBattle(){
		// Random.Range with ints excludes the upper bound, so 0 or 1 picks either battle clip with
		// even odds.
		int randomIndex = Random.Range (0, 2);
		if (randomIndex == 0) {
			AS.clip = battleBGM;
		} else {
			AS.clip = battle2BGM;
		}
		if (AS.isPlaying == false) {
			AS.Play();
		}
	}

	public void StopMusic(){
		AS.Stop ();
	}
}

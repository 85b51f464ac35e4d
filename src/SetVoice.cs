/*
 * Finds the MusicBox AudioSource and sets its volume only in the Preload scene. On first run,
 * marked by isSetMusic reading 0, it uses full volume and saves 1; later runs use the saved
 * musicVolume.
 */
using UnityEngine;

public class SetVoice : MonoBehaviour {
	public AudioSource voice;
	void Awake (){
		voice = GameObject.Find ("MusicBox").GetComponent <AudioSource> ();
	
		if (Application.loadedLevelName == "Preload") {

			if (PlayerPrefs.GetInt ("isSetMusic") == 0) {
				voice.volume = 1;
				PlayerPrefs.SetInt ("isSetMusic", 1);
				PlayerPrefs.SetFloat ("musicVolume", 1);
			} else
				voice.volume = PlayerPrefs.GetFloat ("musicVolume");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

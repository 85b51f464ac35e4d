/*
 * Mutes its AudioSource when isOpenSound is 1, then destroys itself after the clip length.
 */
using UnityEngine;

public class DestroySound : MonoBehaviour 
{
	void Start () 
	{
		if (PlayerPrefs.GetInt("isOpenSound") == 1)
		{
			gameObject.GetComponent<AudioSource>().volume = 0.0f;
		}
		Destroy (gameObject, audio.clip.length);
	}
}

using UnityEngine;

public class Reset : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Wipes every saved PlayerPrefs value, including money and language, each time this object
		// starts.
		PlayerPrefs.DeleteAll ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Calls ResetWanted on the linked LoadLevelData, then destroys ResetWanted_obj.
 */
using UnityEngine;

public class ResetWantedHandler : MonoBehaviour {

	public LoadLevelData LLD;

	public GameObject ResetWanted_obj;

	void Awake()
	{
	}

	public void ResetWanted()
	{
		LLD.ResetWanted();
		Destroy (ResetWanted_obj);
	}
}

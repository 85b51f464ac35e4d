/*
 * Rises at 6 units per second and destroys itself after 4 seconds.
 */
using UnityEngine;

public class CuePercent : MonoBehaviour 
{
	float moveTopSpeed = 6.0f;

	void Start () 
	{
		Destroy (gameObject, 4.0f);
	}

	void Update () 
	{
		transform.Translate(0f, moveTopSpeed * Time.deltaTime, 0f);
	}
}

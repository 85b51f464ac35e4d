using UnityEngine;

/// <summary>
/// Rises at 6 units per second, destroying itself after 3.7 seconds.
/// </summary>
public class EndLine : MonoBehaviour 
{
	float moveTopSpeed = 6.0f;

	void Start () 
	{
		Destroy (gameObject, 3.7f);
	}

	void Update () 
	{
		transform.Translate(0f, moveTopSpeed * Time.deltaTime, 0f);
	}
}

/*
 * Destroys its object once its particle system's duration has passed.
 */
using UnityEngine;

public class DestroyParitcle : MonoBehaviour 
{
	ParticleSystem ps;
	
	void Awake()
	{
		ps = gameObject.GetComponent<ParticleSystem> ();
	}
	
	void Start () 
	{
		Destroy (gameObject, ps.duration);
	}
}

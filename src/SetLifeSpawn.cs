/*
 * Destroys the assigned object or component 2.5 seconds after Start. Each Set...Position method
 * stores the current position, picks a random target offset from it, and records the start time in
 * timer.
 */
using UnityEngine;

public class SetLifeSpawn : MonoBehaviour {

	public Object myGameObjectOrComponent;
	public float timer ;
	Vector3 sourcePosition;
	Vector3 targetPosition;

	// Use this for initialization
	void Start () 
	{	
		Destroy(myGameObjectOrComponent, 2.5f);
	}
	
	 // Update is called once per frame
	void Update () 
	{

	}
	public void SetPosition(){

		sourcePosition = transform.position;
		// The offset is x within ±76 and y from 15 to 60 upward; the heal variant uses a narrower
		// range.
		targetPosition = transform.position + new Vector3(Random.Range(-76f,76f),Random.Range(15f,60f),0);
		timer = Time.time;
	}

	public void SetHealPosition(){

		sourcePosition = transform.position;
		targetPosition = transform.position + new Vector3(Random.Range(-28.1f,28.1f),Random.Range(16.7f,47.3f),0);
		timer = Time.time;
	}

	public void SetEnemyDamagePosition(){

		// This one uses local position and only moves upward, by 2 to 2.5.
		sourcePosition = transform.localPosition;
		targetPosition = transform.localPosition + new Vector3(0,Random.Range(2f,2.5f),0);
		timer = Time.time;
	}
       
            
}

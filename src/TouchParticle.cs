/*
 * Creates one touch particle effect in Awake and has it follow the first touch. It stops when the
 * finger lifts or after a second without movement.
 */
using UnityEngine;

public class TouchParticle : MonoBehaviour {
	public GameObject touchParticlePrefab;
	private ParticleSystem touchParticle;

	private float overTime;
	private void Awake(){
		GameObject nowParticle = Instantiate (touchParticlePrefab) as GameObject;
		touchParticle = nowParticle.GetComponentInChildren<ParticleSystem> ();
		touchParticle.Stop ();
	}

	void Update () {
		if (Input.touchCount > 0) {
			Touch myTouch = Input.GetTouch(0);
			if(myTouch.phase == TouchPhase.Began){
				touchParticle.Play();
				overTime = 0f;
			}
			else if(myTouch.phase == TouchPhase.Moved){
				if(!touchParticle.isPlaying){
					touchParticle.Play();
				}
				// Depth 2 places the effect two units in front of the main camera at the touch
				// point.
				touchParticle.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(myTouch.position.x,myTouch.position.y,2f));
				overTime = 0f;
			}
			else if(myTouch.phase == TouchPhase.Ended){
				touchParticle.Stop();
				// Adding 2 pushes overTime past the 1-second limit, so the Stop below also runs
				// this frame.
				overTime += 2f;
			}
		}

		overTime += Time.deltaTime;

		if (overTime > 1f) {
			touchParticle.Stop ();
		}

	}
}

/*
 * While the left mouse button is held, adds 0.1 to the y scale each frame and keeps position.y -
 * scale.y / 2 at its Start value, so a unit-high object grows upward.
 */
using UnityEngine;

public class test : MonoBehaviour {

	private float mfX;
	private float mfY;

	void Start () {
		mfY = transform.position.y - transform.localScale.y / 2;




	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0)) {
			Vector3 scale = transform.localScale;
			transform.localScale = new Vector3(scale.x , scale.y+0.1f, scale.z);
			transform.position = new Vector3(transform.position.x , mfY + transform.localScale.y/2, transform.position.z);
		}


	}
}

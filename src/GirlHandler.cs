/*
 * Walks a character back and forth on a timer. It waits, turns around, walks until it passes an x
 * bound, then waits again, and it calls GirlAnimation to match each phase.
 */
using UnityEngine;

public class GirlHandler : MonoBehaviour {

	private float nowTime;

	private float awaitTime = 8f;
	public Transform graphics;

	public GirlAnimation GA;

	private int girlDirection;

	private bool isWalked;

	private float RightX = -0.9f;

	private float LeftX = -2.2f;

	// Use this for initialization
	void Start () {

		nowTime = awaitTime;
	}
	
	// Update is called once per frame
	void Update () {

		nowTime -= Time.deltaTime;

		if (nowTime <= 0 && !isWalked) {
			// Random.Range(-2, 3) with int arguments returns -2 to 2, so each pause lasts 6 to 10
			// seconds.
			nowTime = awaitTime + Random.Range(-2, 3);

			// Direction starts at 0, so the first walk goes right with no rotation; later walks
			// alternate, and a 180-degree yaw mirrors the graphics for leftward walks.
			if (girlDirection == 0) 
			{
				girlDirection = 1;

				graphics.localRotation = Quaternion.Euler(0, 0, 0);
			}
			else 
			{
				girlDirection = 0;

				graphics.localRotation = Quaternion.Euler(0, 180, 0);
			}

			isWalked = true;

			GA.WalkAnimation();
		}

		if (isWalked) {
			if (girlDirection == 1) {

				transform.Translate(Vector3.right * Time.deltaTime, Camera.main.transform);

				if (transform.position.x >= RightX) {
					GA.AwaitAnimation();
					isWalked = false;
					nowTime = awaitTime + Random.Range(-2, 3);
				}
			}
			else {

                transform.Translate(Vector3.left * Time.deltaTime, Camera.main.transform);

				if (transform.position.x <= LeftX) {
					GA.AwaitAnimation();
					isWalked = false;
					nowTime = awaitTime + Random.Range(-2, 3);
				}
			}
		}
	}
}

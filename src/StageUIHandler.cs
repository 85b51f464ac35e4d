/*
 * Runs an endless light and dark cycle on four UIAnimation props, starting in a random phase. Each
 * phase holds for awaitTime, then starts the sky and window transitions. Pendant and candle follow
 * 32.4 s later, and one second after that the opposite phase's coroutine starts.
 */
using UnityEngine;
using System.Collections;

public class StageUIHandler : MonoBehaviour {

	public UIAnimation Window;

	public UIAnimation Pendant;

	public UIAnimation Sky;

	public UIAnimation Candle;

	public int lightOrDark;

	float awaitTime = 7f;

	// Use this for initialization
	void Start () {
	
		// Range(0, 2) with int arguments yields 0 or 1.
		lightOrDark = Random.Range(0, 2);

		if (lightOrDark == 0) { // 0=light, 1=dark

			// The coroutines are started by name so that StopCoroutine with the same name can halt
			// them.
			StartCoroutine("SetLight");
		}
		else {
			StartCoroutine("SetDark");
		}
	}

	IEnumerator SetLight() {

		Sky.PlayLightAnimation();
		Window.PlayLightAnimation();
		Pendant.PlayLightAnimation();
		Candle.PlayLightAnimation();

		yield return new WaitForSeconds(awaitTime);

		Sky.PlayLightToDarkAnimation();
		Window.PlayLightToDarkAnimation();

		yield return new WaitForSeconds(32.4f);

		Pendant.PlayLightToDarkAnimation();
		Candle.PlayLightToDarkAnimation();

		yield return new WaitForSeconds(1f);

		// One phase lasts 7 + 32.4 + 1 = 40.4 s before it hands off.
		StartCoroutine("SetDark");
	}

	void WaitAndSetDark() {
		StopCoroutine("SetLight");
		StartCoroutine("SetDark");
	}

	IEnumerator SetDark() {

		Sky.PlayDarkAnimation();
		Window.PlayDarkAnimation();
		Pendant.PlayDarkAnimation();
		Candle.PlayDarkAnimation();

		yield return new WaitForSeconds(awaitTime);

		Sky.PlayDarkToLightAnimation();
		Window.PlayDarkToLightAnimation();

		yield return new WaitForSeconds(32.4f);

		Pendant.PlayDarkToLightAnimation();
		Candle.PlayDarkToLightAnimation();

		yield return new WaitForSeconds(1f);

		StartCoroutine("SetLight");
	}

	void WaitAndSetLight() {
		StopCoroutine("SetDark");
		StartCoroutine("SetLight");
	}
}

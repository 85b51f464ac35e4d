/*
 * Start shows the wanted-poster sprite named after the current monster. CloseUIAndShowWinUI hides
 * the battle UI, then shows the lose or win screen, with its follow-up objects after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour {

	public GameObject[] OffUIForOver;
	public GameObject WinUI;
	public GameObject BackToInnUI;
	public GameObject BackToInnTextUI;
	public GameObject LoseUI;
	public GameObject[] OpenLoseUI;
	public Image WantedPosters_Image;

	void Start (){
		WantedPosters_Image.sprite = Resources.Load ("Pictures/WantedPosters/" + PlayerAndLevelSaveData.gm.MonsterName , typeof(Sprite))as Sprite;
	}

	public void CloseUIAndShowWinUI(int tmpWinLose){
		foreach (GameObject go in OffUIForOver) {
			go.SetActive (false);
		}

		// Only 2 means a loss, whose extra objects appear 2.5 s later. Any other value shows
		// WinUI, with BackToInnUI and its text 4 s later.
		if (tmpWinLose == 2) {
			LoseUI.SetActive (true);
			StartCoroutine (OpenLoseAllUI (2.5f));
		}
		else{
			WinUI.SetActive(true);
			StartCoroutine(OpenBackToInnUI(4));
		}
	}

	IEnumerator OpenBackToInnUI(float waitTime){
		yield return new WaitForSeconds (waitTime);

		BackToInnUI.SetActive (true);
		BackToInnTextUI.SetActive (true);
	}

	IEnumerator OpenLoseAllUI(float waitTime){
		yield return new WaitForSeconds (waitTime);

		foreach (GameObject go in OpenLoseUI) {
			go.SetActive (true);
		}
	}
}

/*
 * From player level 3 on, Start saves canShowAd as 1 in PlayerPrefs.
 */
using UnityEngine;

public class adHandler : MonoBehaviour {

	private int adShowLevelCondition = 3;

	void Awake (){
	}

	void Start () {
		if (PlayerAndLevelSaveData.gm.PlayerLV >= adShowLevelCondition) {
			PlayerPrefs.SetInt("canShowAd",1);
		}
	}
}

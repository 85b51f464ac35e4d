/*
 * Runs the post-battle gold count-up: the reward, then the bonus, count down to zero while the
 * displayed total counts up by the same amounts. The new total is written to the shared save
 * object and PlayerPrefs in Start, before any animation, and Update only moves the displayed
 * numbers. After a 2 s wait the two phases are chained by the isPlay and isBonus flags, and then
 * the component disables itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayScoreAnimation : MonoBehaviour {

	public int reward;
	public int bonusGold;
	public float rewardTmp;
	public float myMoneyTmp;
	public float bonusTmp;

	public Text rewardText;
	public Text myMoneyText;
	public Text bonusText;

	/// <summary>
	/// Each phase lasts time / 2 seconds, because its amount drains at amount / (time / 2) per
	/// second.
	/// </summary>
	public float time = 3;
	public int myMoney;
	public int myMoneyAddBonus;

	bool isPlay;
	bool isBonus;
	bool isMoneySound;


	// Use this for initialization
	void Start () {
		InitRewardAndMoneyText ();

		StartCoroutine (WaitAndPlayScoreAnimation (2));
	}
	
	IEnumerator WaitAndPlayScoreAnimation(float waitTime){
		yield return new WaitForSeconds (waitTime);

		isPlay = true;
	}

	// Update is called once per frame
	void Update () {
		if (isPlay == true) {
			if (rewardTmp > 0) {
				
				if (isMoneySound == false) {
					isMoneySound = true;
					Object.Instantiate (Resources.Load ("Sound/Money_Sound") as GameObject);
				}


				// With reward 600 and time 3, 400 per second leaves the reward, so it reaches 0
				// after 1.5 s; the clamp keeps it from going below zero.
				if (rewardTmp - reward * Time.deltaTime / (time / 2) < 0) {
					rewardTmp = 0;
				} else
					rewardTmp -= reward * Time.deltaTime / (time / 2);
				
				// Values of 1000 and above use the grouped pattern, so 12345 shows as 12,345.
				// Smaller values use plain ToString, because the pattern would pad 45 to 0,045.
				if (rewardTmp >= 1000) {
						rewardText.text = string.Format ("{0:000,0}", (int)rewardTmp);
				} else
						rewardText.text = ((int)rewardTmp).ToString ();
				
				// The total climbs at the same rate and is clamped at myMoney, so the last frame
				// never overshoots the saved value.
				if (myMoneyTmp + reward * Time.deltaTime / (time / 2) > myMoney) {
						myMoneyTmp = myMoney;
				} else
						myMoneyTmp += reward * Time.deltaTime / (time / 2);
				if (myMoneyTmp >= 1000) {
						myMoneyText.text = string.Format ("{0:000,0}", (int)myMoneyTmp);
				} else
						myMoneyText.text = ((int)myMoneyTmp).ToString ();
			
			} else {
				// The reward phase is done: the total snaps to myMoney, and the bonus phase starts
				// with its own single money sound.
				isPlay = false;
				rewardText.text = rewardTmp.ToString ();
				myMoneyTmp = myMoney;
				if (myMoneyTmp >= 1000) {
					myMoneyText.text = string.Format ("{0:000,0}", (int)myMoneyTmp);
				} else
					myMoneyText.text = ((int)myMoneyTmp).ToString ();
				isMoneySound = false;
				isBonus = true;
			}

		}

		if (isBonus == true) {
			if (bonusTmp > 0) {

				if (isMoneySound == false) {
					isMoneySound = true;
					Object.Instantiate (Resources.Load ("Sound/Money_Sound") as GameObject);
				}

				if (bonusTmp - bonusGold * Time.deltaTime / (time / 2) < 0) {
					bonusTmp = 0;
				} else
					bonusTmp -= bonusGold * Time.deltaTime / (time / 2);

				if (bonusTmp >= 1000) {
					bonusText.text = string.Format ("{0:000,0}", (int)bonusTmp);
				} else
					bonusText.text = ((int)bonusTmp).ToString ();

				if (myMoneyTmp + bonusGold * Time.deltaTime / (time / 2) > myMoneyAddBonus) {
					myMoneyTmp = myMoneyAddBonus;
				} else
					myMoneyTmp += bonusGold * Time.deltaTime / (time / 2);
				if (myMoneyTmp >= 1000) {
					myMoneyText.text = string.Format ("{0:000,0}", (int)myMoneyTmp);
				} else
					myMoneyText.text = ((int)myMoneyTmp).ToString ();

			} else {
				isBonus = false;
				bonusText.text = bonusTmp.ToString ();
				myMoneyTmp = myMoneyAddBonus;
				if (myMoneyTmp >= 1000) {
					myMoneyText.text = string.Format ("{0:000,0}", (int)myMoneyTmp);
				} else
					myMoneyText.text = ((int)myMoneyTmp).ToString ();
				isBonus = true;
				this.enabled = false;
			}
		}
	}

	private void InitRewardAndMoneyText(){
		PlayerAndLevelSaveData.gm.LoadMoney ();

		reward = PlayerAndLevelSaveData.gm.MonsterReward;
		myMoneyTmp = PlayerAndLevelSaveData.gm.PlayerMoney;
		rewardTmp = reward;
		bonusTmp = bonusGold;

		if (rewardTmp >= 1000) {
			rewardText.text = string.Format ("{0:000,0}", rewardTmp);
		} else
			rewardText.text = rewardTmp.ToString ();

		if (myMoneyTmp >= 1000) {
			myMoneyText.text = string.Format ("{0:000,0}", myMoneyTmp);
		} else
			myMoneyText.text = myMoneyTmp.ToString ();
	
		if (bonusGold >= 1000) {
			bonusText.text = string.Format ("{0:000,0}", bonusGold);
		} else
			bonusText.text = bonusGold.ToString ();


		// The totals are fixed and saved here. myMoney is the old money plus the reward, and
		// myMoneyAddBonus adds bonusGold on top.
		PlayerAndLevelSaveData.gm.PlayerMoney = (int)myMoneyTmp + reward;
		myMoney = PlayerAndLevelSaveData.gm.PlayerMoney;

		PlayerAndLevelSaveData.gm.PlayerMoney += bonusGold;
		myMoneyAddBonus = PlayerAndLevelSaveData.gm.PlayerMoney;

		PlayerAndLevelSaveData.gm.SaveMoney ();
	}
		
}

/*
 * Offers a coin chest when the canShowAd preference is set, and pays coins scaled from the monster
 * reward at the player's level. On opening, a connected player gets either a normal payout or an
 * offer of a doubled ad payout, at even odds; an unconnected player gets the normal payout. Money
 * is added and saved only in SetNormalTreasure.
 */
using UnityEngine;
using UnityEngine.UI;
public class TreasureHandler : MonoBehaviour {

	public TestNetwork TN;
	public LoadMonsterData LMD;

	public GameObject Treasure;

	public GameObject normalTreasureUI;
	public GameObject adTreasureUI;

	public Text normalTreasureReward_Text;
	public Text adTreasureReward_Text;

	float rewardRatio = 0.5f;

	float AdrewardRatio = 2.0f;

	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
		// The flag is cleared first, so each setting offers the chest at most once, and the chest
		// then appears half the time.
		if (PlayerPrefs.GetInt ("canShowAd") == 1) {
            PlayerPrefs.SetInt ("canShowAd", 0);

			int roll = Random.Range (0, 2);
	
			if (roll == 1) {
				PlayerAndLevelSaveData.gm.LoadMoney ();

				Treasure.SetActive (true);
			}
		}
	}
	public void OpenTreasure() {

		if (TN.isConnect) {

			int roll = Random.Range (0, 2);

			if(roll == 0)
			{
				SetNormalTreasure(0);
			}
			else
			{
				OpenAdTreasureUI();
			}
		} else {
			SetNormalTreasure(0);
		}
	}

	void SetNormalTreasure(int treasureType) {

		OpenNormalTreasureUI ();

		int reward = countTreasureReward (treasureType);

		// The "000,0" pattern pads to four digits, so it is used only from 1000 up; a smaller
		// amount such as 750 would show as 0,750.
		if (reward >= 1000) {
			normalTreasureReward_Text.text = string.Format ("{0:000,0}", reward);
		} else {
			normalTreasureReward_Text.text = reward.ToString ();
		}
		PlayerAndLevelSaveData.gm.PlayerMoney += reward;
		PlayerAndLevelSaveData.gm.SaveMoney ();
	}

	public void PlayTreasureAd() {

		CloseAdTreasureUI ();

		SetNormalTreasure (1);
	}

	////Normal UI Start////

	void OpenNormalTreasureUI() {
		normalTreasureUI.SetActive (true);
	}

	public void CloseNormalTreasureUI() {
		normalTreasureUI.SetActive (false);
	}
	////Normal UI End////

	////AD UI Start////
	void OpenAdTreasureUI() {
		adTreasureUI.SetActive (true);

		int reward = countTreasureReward (1);

		if(reward >= 1000)
		{
			adTreasureReward_Text.text = string.Format ("{0:000,0}", reward);
		}
		else
		{
			adTreasureReward_Text.text = reward.ToString();
		}
	}

	public void CloseAdTreasureUI() {
		adTreasureUI.SetActive (false);
	}
	////AD UI End////

	int countTreasureReward(int treasureType) {

		// A base reward of 1500 pays 750 normally and 3000 for the ad chest; the int casts drop
		// any fraction.
		int reward = LMD.GetMonsterReward (PlayerAndLevelSaveData.gm.PlayerLV);

		if (treasureType == 1) {

			Debug.Log (reward + "  " + AdrewardRatio);

			reward = (int)(reward * AdrewardRatio);
		} else {
			Debug.Log (reward + "  " + rewardRatio);

			reward = (int)(reward * rewardRatio);
		}

		return reward;
	}
}

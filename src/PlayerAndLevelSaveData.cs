/*
 * A singleton reached through the static gm that keeps player and battle data across scene loads;
 * money and hero upgrade levels go through PlayerPrefs.
 */
using UnityEngine;

public class PlayerAndLevelSaveData : MonoBehaviour {

	public static PlayerAndLevelSaveData gm;

	public int PlayerLV = 1;
	public int PlayerMoney;
	public int[] RandomMonsterLV;
	public int[] HeroLV;
	public int[] HeroHpLV;
	public int[] HeroAtkLV;


	public string SelectedLevelName = string.Empty;
	public string MonsterName = string.Empty;

	public int[] HeroHP;
	public int[] HeroATK;
	public int[] HeroEnergy;
	
	public int FeverATK;

	public int MonsterHP;
	public int MonsterATK;
	public int MonsterReward;

	// Use this for initialization
	void Awake () {

		// The first instance becomes gm and survives scene loads; any later copy destroys its own
		// GameObject.
		if (gm == null) {
			gm = this;
			DontDestroyOnLoad (this.gameObject);
		} else if (gm != this) {
			Destroy (this.gameObject);
		}
	}

		
	public void DoRandomPlayerLV(){
	
		for (int i=0 ; i < 3; i++) {
			// Random.Range(-5, 11) with ints yields -5 to 10. At PlayerLV 3 the three levels fall
			// in -2..13 and are raised to at least 1.
			RandomMonsterLV[i] = PlayerLV + Random.Range(-5 , 11);
			if(RandomMonsterLV[i] <= 1){
				RandomMonsterLV[i] = 1;
			}
		}
	}

	public void SaveMoney(){
		PlayerPrefs.SetInt ("PlayerMoney", PlayerMoney);
	}
	public void LoadMoney(){
		PlayerMoney = PlayerPrefs.GetInt ("PlayerMoney");
	}

	public void SaveHeroesLV(){
		// Keys run from Hero0HpLV to Hero4HpLV, and the same for Atk. Both arrays need at least
		// five entries, and keys never saved load as 0.
		for (int i = 0; i < 5 ; i++) {
			PlayerPrefs.SetInt ("Hero"+i+"HpLV", HeroHpLV[i]);
			PlayerPrefs.SetInt ("Hero"+i+"AtkLV", HeroAtkLV[i]);
		}
	}
	
	public void LoadHeroesLV(){
		for (int i = 0; i < 5 ; i++) {
			HeroHpLV[i] = PlayerPrefs.GetInt ("Hero"+i+"HpLV");
			HeroAtkLV[i] = PlayerPrefs.GetInt ("Hero"+i+"AtkLV");
		}
	}
}

/*
 * Loads the Hero text table from Resources into rows of comma-separated cells. It then uses the
 * table to fill the shared save data's hero HP and ATK and the training screen's upgrade previews.
 * Hero and player levels are worked out from the saved stat levels alone, without the table. The
 * table lookups need Awake to have run first.
 */
using UnityEngine;

public class LoadHeroData : MonoBehaviour
{
    private string[][] HeroData;

	private string[] classesAll = new string[] {"Warrior", "Archer", "Wizard", "Lancer", "Priest"};

	private int PriestHP = 1;
	private int PriestATK = 2;

	private int SoldierHP = 3;
	private int SoldierATK = 4;

	private int WarriorHP = 5;
	private int WarriorATK = 6;

	private int WizardHP = 7;
	private int WizardATK = 8;

	private int ArcherHP = 9;
	private int ArcherATK = 10;

	private int NeedReward = 11;

	private int Code;

	public TrainingHandler TH;

	// Use this for initialization
	void Awake ()
	{
		TextAsset HeroDataAsset = Resources.Load("Hero", typeof(TextAsset)) as TextAsset; 
		
		string[] HeroDataLine = HeroDataAsset.text.Split(new char[] {'\n'});
		
		HeroData = new string[HeroDataLine.Length][];
		
		for(int y = 0; y < HeroDataLine.Length; y++)
		{
			HeroData[y] = HeroDataLine[y].Split(new char[] { ',' } ); 
		}
	}

	public void CountHeroesLV() {

		for (int i = 0; i < 5; i++) {

			// A hero's level combines its two stat levels: HP level 3 and ATK level 2 give level
			// 4.
			PlayerAndLevelSaveData.gm.HeroLV [i] = PlayerAndLevelSaveData.gm.HeroHpLV [i] + PlayerAndLevelSaveData.gm.HeroAtkLV [i] - 1;
		}

		CountPlayerLV();
	}

	public void CountPlayerLV() {
		PlayerAndLevelSaveData.gm.PlayerLV = 1;

		for (int i = 0; i < 5; i++) {

			PlayerAndLevelSaveData.gm.PlayerLV += PlayerAndLevelSaveData.gm.HeroLV [i];
		}

		// Player level is the summed hero levels, less 5, divided by 5, with a floor of 1: hero
		// levels summing to 20 give (21 - 5) / 5 = 3.
		PlayerAndLevelSaveData.gm.PlayerLV = (PlayerAndLevelSaveData.gm.PlayerLV - 5) / 5;

		if (PlayerAndLevelSaveData.gm.PlayerLV < 1) {
			PlayerAndLevelSaveData.gm.PlayerLV = 1;
		}
	}

	public void CountHeroHPandATK ()
	{
		// Scans from the third line and skips the last line, matching each hero's stat level
		// against the Code column. Hero j's HP and ATK sit in columns 1 + 2j and 2 + 2j, so hero 4
		// uses columns 9 and 10.
		for (int i = 2; i < HeroData.Length - 1; i++) 
		{
			for(int j=0; j<5; j++)
			{
				if(PlayerAndLevelSaveData.gm.HeroHpLV[j].ToString() == HeroData[i][Code]) 
				{
					PlayerAndLevelSaveData.gm.HeroHP [j] = int.Parse (HeroData [i] [1 + j * 2]);

					if (TH != null) {
						TH.HeroHP [j] = PlayerAndLevelSaveData.gm.HeroHP [j];
					}
				}
			
				if(PlayerAndLevelSaveData.gm.HeroAtkLV[j].ToString() == HeroData[i][Code]) 
				{
					PlayerAndLevelSaveData.gm.HeroATK [j] = int.Parse (HeroData [i] [2 + j * 2]);

					if (TH != null) {
						TH.HeroATK [j] = PlayerAndLevelSaveData.gm.HeroATK [j];
					}
				}
			}
		}
	}

	public void CountFeverATK()
	{
		// Counts from 0, then integer-divides the ATK sum by 10: a sum of 95 gives 9.
		PlayerAndLevelSaveData.gm.FeverATK = 0;
		for (int i = 0; i<5; i++) {
			PlayerAndLevelSaveData.gm.FeverATK += PlayerAndLevelSaveData.gm.HeroATK [i];
		}

		PlayerAndLevelSaveData.gm.FeverATK = PlayerAndLevelSaveData.gm.FeverATK / 10;
	}

	public void CountHeroUpHpAtkReward ()
	{
		for (int i = 2; i < HeroData.Length - 1; i++) {

			for (int j = 0; j < 5; j++) {
				// Finds the row one level above the current one to preview the next upgrade's
				// value and its cost, taken from column NeedReward. TH is used here without a null
				// check, so it must be assigned.
				if ((PlayerAndLevelSaveData.gm.HeroHpLV [j] + 1).ToString () == HeroData [i] [Code]) {
					TH.HeroUpHp [j] = int.Parse (HeroData [i] [1 + j * 2]);
					TH.HeroUpHpReward [j] = int.Parse (HeroData [i] [NeedReward]);
					TH.HeroUpHpLV [j] = PlayerAndLevelSaveData.gm.HeroHpLV [j] + 1;
				}


				if ((PlayerAndLevelSaveData.gm.HeroAtkLV [j] + 1).ToString () == HeroData [i] [Code]) {
					TH.HeroUpATK [j] = int.Parse (HeroData [i] [2 + j * 2]);
					TH.HeroUpATKReward [j] = int.Parse (HeroData [i] [NeedReward]);
					TH.HeroUpATKLV [j] = PlayerAndLevelSaveData.gm.HeroAtkLV [j] + 1;
				}
			}
		}
	}
}

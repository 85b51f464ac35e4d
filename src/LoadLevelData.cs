/*
 * Builds the three wanted-poster bounties from the Level table in Resources. Start first loads or
 * initialises saved settings and hero levels. It then either rolls new bounties through
 * ResetWanted or rebuilds the saved ones. A roll keeps the table rows allowed at the player's
 * level, gathers their name and ratio columns into parallel lists, and picks three random indexes
 * to fill the posters, texts and photos. A monster's stats are the row's percentage ratios applied
 * to per-level base values from LoadMonsterData. The chosen codes and levels are kept in
 * PlayerPrefs so a later Start can restore them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadLevelData : MonoBehaviour
{
    string[][] LevelData;
    /// <summary>
    /// Column positions in each comma-split row; column 2 is not read here.
    /// </summary>
    int Code = 0, MonsterName = 1, MinLV = 3, MaxLV = 4, MonsterHpRatio = 5, MonsterAtkRatio = 6, MonsterRewardRatio = 7;

    /// <summary>
    /// NonSerialized keeps these lists out of the inspector and scene data; each reset clears and
    /// refills them.
    /// </summary>
    [System.NonSerialized]
    public List<string> CanPlayLevels = new List<string>();
    [System.NonSerialized]
    public List<string> MonsterNamesList = new List<string>();
    List<string> MonsterHpRatioList = new List<string>();
    List<string> MonsterAtkRatioList = new List<string>();
    List<string> MonsterRewardsList = new List<string>();

    public string[] monsterNames;//設定3個懸賞對象名稱
    /// <summary>
    /// Codes of the three chosen rows, index-aligned with monsterNames; these codes and
    /// RandomMonsterLV are what PlayerPrefs keeps between launches.
    /// </summary>
    public string[] codeName;
    public int[] MonsterHPs;
    public int[] MonsterATKs;
    public int[] MonsterRewards;

    public Text[] monsterNamesText;//三隻懸賞對象的名字文字元件
    public Text[] monsterRewardsNumberText;//三隻懸賞對象賞金文字元件
    public Text[] monstersLVText;//三隻懸賞對象等級文字元件
    public SpriteRenderer[] monsterPhotos;//三隻懸賞對象照片元件
    public WantedPoster[] WantedPosters;//三個懸賞公告

    public LoadMonsterData LMD;
    public LoadHeroData LHD;
    public MusicHandler MH;
    public SettingHandler SH;

    void Awake()
    {
        // Each '\n'-split line becomes one row split on ','; every loop over LevelData below skips
        // row 0 and the final element of the split.
        TextAsset lineData = Resources.Load("Level", typeof(TextAsset)) as TextAsset;
        string[] Line = lineData.text.Split('\n');
        LevelData = new string[Line.Length][];
        for (int LineIndex = 0; LineIndex < Line.Length; LineIndex++)
        {
            LevelData[LineIndex] = Line[LineIndex].Split(',');
        }
        // MH is found by object name here, replacing any inspector value, so it is set before
        // Start calls EnterBar.
        MH = GameObject.Find("MusicBox").GetComponent<MusicHandler>();
    }

    void Start()
    {
        MH.EnterBar();
        // GetInt returns 0 for a key never written, so a missing flag counts as a first launch:
        // the flag is set, the current hero levels are saved before anything loads them, and music
        // and sound settings are initialised.
        if(PlayerPrefs.GetInt("isFirstPlay")==0)
        {
            PlayerPrefs.SetInt("isFirstPlay", 1);
            PlayerAndLevelSaveData.gm.SaveHeroesLV();
            SH.InitMusic();
            SH.InitSound();
        }
        else
        {
            PlayerAndLevelSaveData.gm.LoadHeroesLV();
            SH.LoadMusicSetting();
        }
       
        InitHeroesProperty();
        // ResetWanted sets isRandomBoss to 1, so later launches restore the saved bounties until
        // ResetWanted runs again.
        if(PlayerPrefs.GetInt("isRandomBoss")==0)
        {
            ResetWanted();
        }
        else
        {
            LoadRandomMonster();
            LoadLastRandomMonsterProperty();
        }
    }

    public void ResetWanted()
    {
        // Order matters: CountMonsterProperty reads the CanPlayLevels that CheckPlayLevelMinMaxLV
        // builds, and SetNamePhotoNumber indexes the lists that CountMonsterProperty fills.
        PlayerPrefs.SetInt("isRandomBoss", 1);
        PlayerAndLevelSaveData.gm.DoRandomPlayerLV();
        CheckPlayLevelMinMaxLV();
        CountMonsterProperty();
        SetNamePhotoNumber();
    }

    void InitHeroesProperty()
    {
        LHD.CountHeroesLV();
        LHD.CountHeroHPandATK();
        LHD.CountFeverATK();
    }

    /// <summary>
    /// Adds every code whose MinLV is at most the player level, then drops it again once the level
    /// passes MaxLV. Starts from an empty CanPlayLevels, so a reset rolls from this level's codes only.
    /// </summary>
    void CheckPlayLevelMinMaxLV()
    {
        int level = PlayerAndLevelSaveData.gm.PlayerLV;
        CanPlayLevels.Clear();

        // Example: a row with MinLV 3 and MaxLV 8 stays for player levels 3 to 8; at level 9 its
        // code is added and then removed in the same pass.
        for (int LineIndex = 1; LineIndex < LevelData.Length - 1; LineIndex++)
        {
            if (level >= int.Parse(LevelData[LineIndex][MinLV]))
            {
                CanPlayLevels.Add(LevelData[LineIndex][Code]);
            }
            for (int Count = 0; Count < CanPlayLevels.Count; Count++)
            {
                if ((CanPlayLevels[Count] == LevelData[LineIndex][Code]) && level > int.Parse(LevelData[LineIndex][MaxLV]))
                {
                    CanPlayLevels.RemoveAt(Count);
                }
            }
        }
    }

    void SaveRandomMonster()
    {

        // SetNamePhotoNumber calls this once per slot, so every codeName entry is written each
        // time, including slots not yet re-rolled; after the third call the saved set matches the
        // new bounties.
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt("RandomMonster" + i + "LV", PlayerAndLevelSaveData.gm.RandomMonsterLV[i]);
        }

        for (int i = 0; i < codeName.Length; i++)
        {
            PlayerPrefs.SetString("RandomMonster" + i, codeName[i]);
        }
    }

    /// <summary>
    /// Reads back what SaveRandomMonster wrote; a missing key gives level 0 and an empty code.
    /// </summary>
    void LoadRandomMonster()
    {
        for (int i = 0; i < 3; i++)
        {
            PlayerAndLevelSaveData.gm.RandomMonsterLV[i] = PlayerPrefs.GetInt("RandomMonster" + i + "LV");
        }

        for (int i = 0; i < 3; i++)
        {
            codeName[i] = PlayerPrefs.GetString("RandomMonster" + i);
        }
    }

    /// <summary>
    /// Adds one entry per matching CanPlayLevels element, in table row order. When codes are
    /// unique, index i in each list lines up with CanPlayLevels[i], which SetNamePhotoNumber relies
    /// on.
    /// </summary>
    void CountMonsterProperty()
    {
        MonsterNamesList.Clear();
        MonsterHpRatioList.Clear();
        MonsterAtkRatioList.Clear();
        MonsterRewardsList.Clear();
        for (int LineIndex = 1; LineIndex < LevelData.Length - 1; LineIndex++)
        {
            for (int Count = 0; Count < CanPlayLevels.Count; Count++)
            {
                if (CanPlayLevels[Count] == LevelData[LineIndex][Code])
                {
                    MonsterNamesList.Add(LevelData[LineIndex][MonsterName]);
                    MonsterHpRatioList.Add(LevelData[LineIndex][MonsterHpRatio]);
                    MonsterAtkRatioList.Add(LevelData[LineIndex][MonsterAtkRatio]);
                    MonsterRewardsList.Add(LevelData[LineIndex][MonsterRewardRatio]);
                }
            }
        }
    }

    void SetNamePhotoNumber()
    {
        for (int count = 0; count < 3; count++)
        {
            // Each slot draws independently from [0, Count), so two posters can show the same row;
            // an empty list makes the indexing below throw.
            int randomNumber = Random.Range(0, MonsterNamesList.Count);
            //把monsterNames設成MonsterNamesList[count]中randomNumber的字串
            monsterNames[count]= MonsterNamesList[randomNumber];
            // The same randomNumber indexes CanPlayLevels and the ratio lists, so the code, name
            // and stats all come from one row.
            codeName[count] = CanPlayLevels[randomNumber];
            SaveRandomMonster();

            WantedPosters[count].myMonsterCode = codeName[count];
            monsterNamesText[count].text = monsterNames[count];
            // The sprite is looked up by monster name; when no sprite has that name, the load
            // gives null and the photo is left empty.
            monsterPhotos[count].sprite = Resources.Load("Pictures/WantedPosters/" + monsterNames[count], typeof(Sprite)) as Sprite;
            WantedPosters[count].myMonsterName = monsterNames[count];

            MonsterHPs[count] = CountMonsterHP(MonsterHpRatioList[randomNumber], PlayerAndLevelSaveData.gm.RandomMonsterLV[count]);
            WantedPosters[count].myMonsterHP= MonsterHPs[count];

            MonsterATKs[count] = CountMonsterATK(MonsterAtkRatioList[randomNumber], PlayerAndLevelSaveData.gm.RandomMonsterLV[count]);
            WantedPosters[count].myMonsterATK= MonsterATKs[count];

            MonsterRewards[count] = CountMonsterReward(MonsterRewardsList[randomNumber], PlayerAndLevelSaveData.gm.RandomMonsterLV[count]);
            WantedPosters[count].myMonsterReward= MonsterRewards[count];
            // "{0:000,0}" shows at least four digits with grouping, so 1234 becomes "1,234", but
            // 950 would become "0,950"; smaller values therefore use plain ToString.
            if(MonsterRewards[count]>=1000)
            {
                monsterRewardsNumberText[count].text = string.Format("{0:000,0}", MonsterRewards[count]);
            }
            else
            {
                monsterRewardsNumberText[count].text = MonsterRewards[count].ToString();
            }
            monstersLVText[count].text = PlayerAndLevelSaveData.gm.RandomMonsterLV[count].ToString();
        }
    }

    void LoadLastRandomMonsterProperty()
    {
        // Looks up each saved code in the current table and recomputes the stats at the saved
        // level. A code with no matching row leaves that slot's name and stats as they were.
        for (int LineIndex = 1; LineIndex < LevelData.Length - 1; LineIndex++)
        {
            for (int Count = 0; Count < 3; Count++)
            {
                if (codeName[Count] == LevelData[LineIndex][Code])
                {
                    monsterNames[Count] = LevelData[LineIndex][MonsterName];
                    MonsterHPs[Count] = CountMonsterHP(LevelData[LineIndex][MonsterHpRatio], PlayerAndLevelSaveData.gm.RandomMonsterLV[Count]);
                    MonsterATKs[Count] = CountMonsterATK(LevelData[LineIndex][MonsterAtkRatio], PlayerAndLevelSaveData.gm.RandomMonsterLV[Count]);
                    MonsterRewards[Count] = CountMonsterReward(LevelData[LineIndex][MonsterRewardRatio], PlayerAndLevelSaveData.gm.RandomMonsterLV[Count]);
                }
            }
        }

        for (int count = 0; count < 3; count++)
        {

            WantedPosters[count].myMonsterCode = codeName[count];
            
            monsterNamesText[count].text = monsterNames[count];
            
            monsterPhotos[count].sprite = Resources.Load("Pictures/WantedPosters/" + monsterNames[count], typeof(Sprite)) as Sprite;
            
            WantedPosters[count].myMonsterName = monsterNames[count];

            WantedPosters[count].myMonsterHP = MonsterHPs[count];

            WantedPosters[count].myMonsterATK = MonsterATKs[count];

            WantedPosters[count].myMonsterReward = MonsterRewards[count];
            if (MonsterRewards[count] >= 1000)
            {
                monsterRewardsNumberText[count].text = string.Format("{0:000,0}", MonsterRewards[count]);
            }
            else
            {
                monsterRewardsNumberText[count].text = MonsterRewards[count].ToString();
            }
            monstersLVText[count].text = PlayerAndLevelSaveData.gm.RandomMonsterLV[count].ToString();
        }
    }

    int CountMonsterHP(string hpRatio, int monsterLV)
    {

        // Ratio is a percentage of the level's base value, multiplied before dividing: ratio 150
        // with base 200 gives 300, and ratio 33 with base 10 truncates to 3.
        int monsterHP = int.Parse(hpRatio) * LMD.GetMonsterHP(monsterLV) / 100;
        
        return monsterHP;
    }

    int CountMonsterATK(string ATKRatio, int monsterLV)
    {
        int monsterATK = int.Parse(ATKRatio) * LMD.GetMonsterATK(monsterLV) / 100;
        return monsterATK;
    }

    int CountMonsterReward(string rewardRatio, int monsterLV)
    {
        int monsterReward = int.Parse(rewardRatio) * LMD.GetMonsterReward(monsterLV) / 100;
        return monsterReward;
    }
}

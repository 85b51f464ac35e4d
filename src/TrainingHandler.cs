/*
 * Drives the training screen for five heroes. Start loads money, recomputes hero values through
 * LoadHeroData and selects hero 0. SetClassUpProperty copies the selected hero's current values,
 * next-level values and costs from the per-hero arrays. It also refreshes localized labels,
 * numbers, head shots and the visible hero, and records the choice in nowClass. AddHeroHP and
 * AddHeroATK spend money on the previewed level, save it through PlayerAndLevelSaveData.gm and
 * redisplay the same hero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingHandler : MonoBehaviour
{


    /// <summary>
    /// Per-hero arrays indexed by class number; the Up entries hold the level, value and cost that
    /// an upgrade applies.
    /// </summary>
    public int[] HeroHP;
    public int[] HeroUpHpLV;
    public int[] HeroUpHp;
    public int[] HeroUpHpReward;

    public int[] HeroATK;
    public int[] HeroUpATKLV;
    public int[] HeroUpATK;
    public int[] HeroUpATKReward;

    public int[] HeroClass;
    public int[] HeroName;
    public int[] HeroSkillName;
    public int[] HeroSkillDes;

    public int nowHeroHp;
    public int nowHeroUpHpLV;
    public int nowHeroUpHp;
    public int nowHeroUpHpReward;

    public int nowHeroATK;
    public int nowHeroUpATKLV;
    public int nowHeroUpATK;
    public int nowHeroUpATKReward;

    /// <summary>
    /// Defaults to 0, the hero Start selects, so that first selection does not restart the hero
    /// animation.
    /// </summary>
    int nowClass;
    public string nowHeroClass=string.Empty;

    public LoadHeroData LHD;
    public BigHeroAnimation BHA;

    public ChangeLanguage heroClass_Language;
    public ChangeLanguage heroName_Language;
    public ChangeLanguage heroSkill_Languague;
    public ChangeLanguage heroSkillDes_Languague;

    public Text playerMoney;
    public Text NowHP;
    public Text NowATK;
    public Text AddHP;
    public Text AddATK;
    public Text CostHPMoney;
    public Text CostATKMoney;
    public Text NowHeroLV;
    public Text NowHeroClass;
    public Text NowHeroName;
    public Text[] AllHeroLV;

    public Image[] HeroHeadShot;

    public GameObject[] HeroesElement;

    void Awake()
    {

    }

    void Start()
    {
        PlayerAndLevelSaveData.gm.LoadMoney();
        InitHeroesProperty();
        SetClassUpProperty(0);
    }

    void ShowPlayerMoney()
    {
        // Same formatting split as elsewhere: "{0:000,0}" would show 950 as "0,950", so values
        // below 1000 use ToString.
        if(PlayerAndLevelSaveData.gm.PlayerMoney>=1000)
        {
            playerMoney.text = string.Format("{0:000,0}",PlayerAndLevelSaveData.gm.PlayerMoney);
        }
        else
        {
            playerMoney.text = PlayerAndLevelSaveData.gm.PlayerMoney.ToString();
        }
    }

    public void InitHeroesProperty()
    {
        ShowPlayerMoney();
        LHD.CountHeroesLV();
        LHD.CountHeroHPandATK();
        LHD.CountHeroUpHpAtkReward();
    }

    public void SetClassUpProperty(int classNumber)
    {
        nowHeroHp =HeroHP[classNumber];
        nowHeroUpHpLV = HeroUpHpLV[classNumber];
        nowHeroUpHp = HeroUpHp[classNumber];
        nowHeroUpHpReward= HeroUpHpReward[classNumber];
        heroClass_Language.myCode = HeroClass[classNumber];
        heroClass_Language.SetLanguage();
        heroName_Language.myCode= HeroName[classNumber];
        heroName_Language.SetLanguage();
        heroSkill_Languague.myCode= HeroSkillName[classNumber];
        heroSkill_Languague.SetLanguage();
        heroSkillDes_Languague.myCode= HeroSkillDes[classNumber];
        heroSkillDes_Languague.SetLanguage();

        foreach (GameObject hero in HeroesElement)
        {
            hero.SetActive(false);
        }

        // Every hero element is hidden first, so only the selected one stays visible.
        HeroesElement[classNumber].SetActive(true);
        
        NowHeroLV.text= PlayerAndLevelSaveData.gm.HeroLV[classNumber].ToString();

        // Fixed count of five: HeroLV, AllHeroLV and HeroHeadShot need at least five entries each.
        for (int count=0;count<5;count++)
        {
            AllHeroLV[count].text= PlayerAndLevelSaveData.gm.HeroLV[count].ToString();
        }
        NowHP.text = nowHeroHp.ToString();
        AddHP.text = nowHeroUpHp.ToString();
        if (nowHeroUpHpReward >= 1000)
        {
            CostHPMoney.text = string.Format("{0:000,0}", nowHeroUpHpReward);
        }
        else
        {
            CostHPMoney.text = nowHeroUpHpReward.ToString();
        }

        nowHeroATK =HeroATK[classNumber];
        nowHeroUpATKLV = HeroUpATKLV[classNumber];
        nowHeroUpATK = HeroUpATK[classNumber];
        nowHeroUpATKReward = HeroUpATKReward[classNumber];

        NowATK.text = nowHeroATK.ToString();
        AddATK.text = nowHeroUpATK.ToString();
        if (nowHeroUpATKReward >= 1000)
        {
            CostATKMoney.text = string.Format("{0:000,0}", nowHeroUpATKReward);
        }
        else
        {
            CostATKMoney.text = nowHeroUpATKReward.ToString();
        }

        // The big animation restarts only when the selection changes, so refreshing the same hero
        // after an upgrade leaves it playing.
        if(nowClass!= classNumber)
        {
            BHA.SetHeroAnimation(classNumber);
        }

        for (int count = 0; count < 5; count++)
        {
            // Every head shot is dimmed to half grey, then the selected one is set back to white.
            HeroHeadShot[count].color= new Color(0.5f, 0.5f, 0.5f);
        }
        HeroHeadShot[classNumber].color = new Color(1f, 1f, 1f);

        nowClass = classNumber;
    }

    public void AddHeroHP()
    {
        // Needs money at least equal to the cost (500 with a cost of 500 leaves 0) and a stored HP
        // level below 499; otherwise nothing changes.
        if (PlayerAndLevelSaveData.gm.PlayerMoney >= nowHeroUpHpReward&&PlayerAndLevelSaveData.gm.HeroHpLV[nowClass]<499)
        {
            PlayerAndLevelSaveData.gm.PlayerMoney -= nowHeroUpHpReward;
            PlayerAndLevelSaveData.gm.SaveMoney();
            // Money is saved before the level; the new level and HP are the preview values read in
            // SetClassUpProperty.
            PlayerAndLevelSaveData.gm.HeroHpLV[nowClass] = nowHeroUpHpLV;
            PlayerAndLevelSaveData.gm.SaveHeroesLV();
            PlayerAndLevelSaveData.gm.HeroHP[nowClass] = nowHeroUpHp;
            // InitHeroesProperty recomputes the hero values and the money display, then
            // SetClassUpProperty redisplays the same hero.
            InitHeroesProperty();
            SetClassUpProperty(nowClass);
        }
    }

    public void AddHeroATK()
    {
        // Same flow as AddHeroHP, using the attack level, value and cost.
        if (PlayerAndLevelSaveData.gm.PlayerMoney >= nowHeroUpATKReward&&PlayerAndLevelSaveData.gm.HeroAtkLV[nowClass] < 499)
        {
            PlayerAndLevelSaveData.gm.PlayerMoney -= nowHeroUpATKReward;
            PlayerAndLevelSaveData.gm.SaveMoney();
            PlayerAndLevelSaveData.gm.HeroAtkLV[nowClass] = nowHeroUpATKLV;
            PlayerAndLevelSaveData.gm.SaveHeroesLV();
            PlayerAndLevelSaveData.gm.HeroATK[nowClass] = nowHeroUpATK;
            
            InitHeroesProperty();
            SetClassUpProperty(nowClass);
        }
    }
}

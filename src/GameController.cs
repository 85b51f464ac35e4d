/*
 * Runs the battle numbers for one boss fight. It sums hero HP into a shared team pool, reads boss
 * HP and fever damage from PlayerAndLevelSaveData.gm, and keeps the scrollbars and texts in step
 * with those values. Other scripts call its public methods to apply damage, heals, combo, shields
 * and skull energy; those methods change fields, UI and _turnstate, and Update reacts to each new
 * state once through latch flags. Five or more combo feeds fever, and a full fever bar opens a
 * timed FeverTime window. Boss or team HP reaching zero leads to the shared result coroutine,
 * which hands off to UIHandler.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    /// <summary>
    /// Setting and Gameing need no per-frame work; FeverTime, Win and Lose each start their one-off
    /// work in Update on the first frame they are seen.
    /// </summary>
    public enum TurnState {
        Setting,
        Gameing,
        Win,
        Lose,
        FeverTime
    }

    /// <summary>
    /// Counts filled skulls from 0 to 3; reaching exactly 3 fires SkullSkill, which sets it back to
    /// 0.
    /// </summary>
    public int enemyEnergy = 0;
    public int combo = 0;
    /// <summary>
    /// teamHpMax is set once in Start to the summed hero HP, so heals cap at the starting total.
    /// </summary>
    public int teamHp = 0, teamHpMax;
    public int bossHp = 0, bossHpMax;
    /// <summary>
    /// Active shield charges, 0 to 3. While above 0, each UpdateTeamHP call halves the change and
    /// spends one charge.
    /// </summary>
    public int shield = 0;
    public Text enemyEnergyText;
    public Text comboText;
    public Text teamHPText;
    public Text skullSkillText;
    public GameObject[] Heroes;
    public Scrollbar teamHpScrollbar;
    public Scrollbar bossHpScrollbar;
    public Scrollbar feverScrollbar;

    public TurnState _turnstate = TurnState.Setting;

    /* ---------------------------------------------------------------- */
    public ParticleMaker PM;
    public CreateDamageText CDT;
    public BossAnimation BA;
    public BubbleMaker BM;
    public Boss BS;

    public SkullSkillController SSC;
    public MusicHandler MH;

    public GameObject[] shields;
    public GameObject[] skulls;
    public GameObject Lose;

    /// <summary>
    /// Compared with 3 in SkullSkill to force the 閃耀劍 branch whatever the boss HP.
    /// </summary>
    public int gamestate = 1;

    public GameObject comboTextGameobject;
    public GameObject comboImageGameobject;
    public GameObject feverObj;
    public GameObject feverTap;
    /// <summary>
    /// Latches so the Win and Lose branches of Update run their work once, although _turnstate
    /// stays the same for many frames.
    /// </summary>
    bool isWin = false, isLose = false;
    /// <summary>
    /// Each flag marks that its HP cue has been shown, so a cue fires once per crossing and rearms
    /// when HP climbs back above it.
    /// </summary>
    bool isTeam75Percent = false, isTeam50Percent = false, isTeam25Percent = false, isTeam5Percent = false;

    public Animator comboTextAnimation;
    /// <summary>
    /// fever rises by one for each combo hit at 5 or more; at feverMax the fight enters FeverTime.
    /// </summary>
    public int fever = 0, feverMax = 20;
    /// <summary>
    /// Length in seconds of the fever window, passed to WaitAndOverFever.
    /// </summary>
    float feverTime = 6.935f;
    /// <summary>
    /// Overwritten in Awake from the saved FeverATK; FeverAttack adds 0 to 10 on top.
    /// </summary>
    public int feverDMG = 160;
    bool isFever = false;
    public UIHandler UIH;

    public FeverTapAnimation FTA;

    /// <summary>
    /// Finds the scene objects named Boss and MusicBox by name; if either is missing, Find returns
    /// null and the GetComponent call throws.
    /// </summary>
    void Awake () {
        feverDMG = PlayerAndLevelSaveData.gm.FeverATK;

        BA = GameObject.Find ("Boss").GetComponent<BossAnimation> ();
        BS = GameObject.Find ("Boss").GetComponent<Boss> ();
        MH = GameObject.Find ("MusicBox").GetComponent<MusicHandler> ();
    }

    void Start () {

        // Sums each hero's Hero_HP as it stands when this runs; LevelHandler writes those values
        // from save data in its own Start.
        for (int i = 0; i < Heroes.Length; i++) {
            teamHp += Heroes[i].GetComponent<Hero> ().Hero_HP;
        }
        teamHpMax = teamHp;
        // A team total of zero would make this 0/0, giving NaN for the bar size.
        teamHpScrollbar.size = (float) teamHp / teamHpMax;
        teamHPText.text = teamHp.ToString ();

        // Boss HP comes from save data, and bossHpMax fixes the full mark used by the bar and by
        // SkullSkill's half-HP test.
        bossHp = PlayerAndLevelSaveData.gm.MonsterHP;
        bossHpMax = bossHp;
        bossHpScrollbar.size = (float) bossHp / bossHpMax;

        feverScrollbar.size = (float) fever / feverMax;

    }

    void Update () {
        // Each one-off branch checks its latch first, because other methods set the state and
        // Update then sees it every frame until it changes.
        switch (_turnstate) {
            case TurnState.Setting:
                break;

            case TurnState.Gameing:
                break;

            case TurnState.FeverTime:
                if (!isFever) {
                    feverObj.SetActive (true);
                    feverTap.SetActive (true);
                    isFever = true;
                    // Started by name so UpdateBossHP can stop it by name on a win; StopCoroutine
                    // with a string only finds coroutines started with a string.
                    StartCoroutine ("WaitAndOverFever", feverTime);
                }
                break;
            case TurnState.Win:

                if (!isWin) {
                    PlayerPrefs.SetInt ("isRandomBoss", 0);
                    BA.DoDead ();
                    feverTap.SetActive (false);
                    feverObj.SetActive (false);
                    isWin = true;
                    // Both outcomes share one coroutine: 1 means win and 2 means lose, forwarded
                    // to UIHandler after the 2-second wait.
                    StartCoroutine (WaitAndCloseUIAndShowWinUI (2.0f, 1));
                }

                break;

            case TurnState.Lose:
                if (!isLose) {
                    feverTap.SetActive (false);
                    feverObj.SetActive (false);
                    isLose = true;
                    StartCoroutine (WaitAndCloseUIAndShowWinUI (2.0f, 2));
                }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Waits, stops the battle music, spawns the win or lose sound prefab from Resources, then asks
    /// UIHandler to switch to the result UI. Any value other than 1 takes the lose sound.
    /// </summary>
    IEnumerator WaitAndCloseUIAndShowWinUI (float waitTime, int tmpWinLose) {

        yield return new WaitForSeconds (waitTime);

        MH.StopMusic ();
        if (tmpWinLose == 1) {
            Instantiate (Resources.Load ("Sound/Win_Sound"));

        } else {
            Instantiate (Resources.Load ("Sound/Lost_Sound"));

        }

        UIH.CloseUIAndShowWinUI (tmpWinLose);

    }

    /// <summary>
    /// hp is a signed change: damage callers pass a negative number, and SkullSkill passes a
    /// positive one to heal. Example: with bossHp and bossHpMax both 1000, hp -250 gives 750 and a
    /// bar size of 0.75. bossHp is not clamped, so it can fall below 0 or rise above bossHpMax.
    /// </summary>
    public void UpdateBossHP (int hp) {
        bossHp += hp;
        bossHpScrollbar.size = (float) bossHp / bossHpMax;

        // Any hit that takes the boss to 0 or below sets Win in every state, and stops a running
        // fever timer so that timer cannot switch the state back to Gameing.
        if (bossHp <= 0) {
            _turnstate = TurnState.Win;
            StopCoroutine ("WaitAndOverFever");
        }

    }

    /// <summary>
    /// hp is signed, negative for damage and positive for heals. The result is clamped to
    /// 0..teamHpMax before the bar, cues and text are refreshed.
    /// </summary>
    public void UpdateTeamHP (int hp) {

        // While a shield is up, the int cast halves the change toward zero and one charge is
        // spent; heals are halved as well. Example: hp -75 becomes -37.
        if (shield > 0) {
            //加血的是因為怪物攻擊

            hp = (int) (hp * 0.5f);
            ReduceAndCheckShield (1);
        }
        teamHp += hp;

        if (teamHp >= teamHpMax) {
            teamHp = teamHpMax;
        }

        if (teamHp <= 0) {
            teamHp = 0;
        }

        teamHpScrollbar.size = (float) teamHp / teamHpMax;

        // Rearm pass: clears at most one flag per call, testing the lowest threshold first.
        if (teamHpScrollbar.size > 0.05f && isTeam5Percent) {
            isTeam5Percent = false;
        } else if (teamHpScrollbar.size > 0.25f && isTeam25Percent) {
            isTeam25Percent = false;
        } else if (teamHpScrollbar.size > 0.5f && isTeam50Percent) {
            isTeam50Percent = false;
        } else if (teamHpScrollbar.size > 0.75f && isTeam75Percent) {
            isTeam75Percent = false;
        }

        // Cue pass: shows at most one cue per call, the lowest threshold not yet flagged. Example:
        // from full HP, one hit to 20% sets only the 25% flag and shows "Your HP < 25%"; later
        // calls while HP stays under 50% and 75% can then show those cues one at a time.
        if (teamHpScrollbar.size < 0.05f && !isTeam5Percent) {
            isTeam5Percent = true;
            BM.cueText = "Your HP < 5%";
            BM.isCueText = true;
        } else if (teamHpScrollbar.size < 0.25f && !isTeam25Percent) {
            isTeam25Percent = true;
            BM.cueText = "Your HP < 25%";
            BM.isCueText = true;
        } else if (teamHpScrollbar.size < 0.5f && !isTeam50Percent) {
            isTeam50Percent = true;
            BM.cueText = "Your HP < 50%";
            BM.isCueText = true;
        } else if (teamHpScrollbar.size < 0.75f && !isTeam75Percent) {
            isTeam75Percent = true;
            BM.cueText = "Your HP < 75%";
            BM.isCueText = true;
        }

        teamHPText.text = teamHp.ToString ();

        // Lose is only entered from Gameing, so reaching zero team HP during FeverTime or Setting
        // does not end the fight here.
        if (teamHp == 0 && _turnstate == TurnState.Gameing) {
            _turnstate = TurnState.Lose;
        }
    }

    /// <summary>
    /// Adds to the skull count only while it is below 3, and shows the skull whose index matches
    /// the new count. With number above 1 a count can be skipped, and only a count of exactly 3
    /// fires SkullSkill.
    /// </summary>
    public void AddEnemyEnergy (int number) {
        if (enemyEnergy < 3) {
            enemyEnergy += number;
            if (enemyEnergy == 1) {
                skulls[0].GetComponentInChildren<SkeletonAnimation> ().enabled = true;
                skulls[0].GetComponentInChildren<Skull> ().DoAppear ();
            } else if (enemyEnergy == 2) {
                skulls[1].GetComponentInChildren<SkeletonAnimation> ().enabled = true;
                skulls[1].GetComponentInChildren<Skull> ().DoAppear ();
            } else if (enemyEnergy == 3) {
                skulls[2].GetComponentInChildren<SkeletonAnimation> ().enabled = true;
                skulls[2].GetComponentInChildren<Skull> ().DoAppear ();
                SkullSkill ();
            }
        }
    }

    /// <summary>
    /// Resets the skull count, opens the skill UI, then picks the effect. With gamestate 3, or boss
    /// HP above half, it sets the boss's isSkullSkill flag; otherwise it heals the boss by a tenth
    /// of its max. Example: bossHpMax 1000 and bossHp 400 give a ratio of 0.4, so the boss gains
    /// 100. All skulls are hidden afterwards.
    /// </summary>
    void SkullSkill () {

        enemyEnergy = 0;
        SSC.OpenSkullSkill ();
        if (gamestate == 3) {
            skullSkillText.text = "閃耀劍";
            BS.isSkullSkill = true;
        } else if ((float) bossHp / bossHpMax <= 0.50f) {
            skullSkillText.text = "背水一戰";
            UpdateBossHP ((int) (bossHpMax * 0.1f));

        } else {
            skullSkillText.text = "閃耀劍";
            BS.isSkullSkill = true;
        }

        foreach (GameObject skull in skulls) {
            skull.GetComponentInChildren<Skull> ().DoDisappear ();
        }
    }

    /// <summary>
    /// Combo 5 shows the combo UI once; every hit at 5 or more adds one fever point and restarts
    /// the combo text animation from time 0 on the default layer (-1).
    /// </summary>
    public void AddCombo (int number) {
        combo += number;

        comboText.text = combo.ToString ();

        if (combo == 5) {
            comboTextGameobject.SetActive (true);
            comboImageGameobject.SetActive (true);
        }
        if (combo >= 5) {
            AddFever (1);
            comboTextAnimation.Play ("ComboText_Animation", -1, 0f);
        }
    }

    /// <summary>
    /// fever is not capped here, so hits during FeverTime keep raising it until WaitAndOverFever
    /// sets it to zero.
    /// </summary>
    private void AddFever (int number) {
        fever += number;
        feverScrollbar.size = (float) fever / feverMax;

        if (fever >= feverMax) {
            _turnstate = TurnState.FeverTime;
        }
    }

    /// <summary>
    /// Ends the fever window: clears the latch and fever UI, empties the bar and returns to
    /// Gameing.
    /// </summary>
    IEnumerator WaitAndOverFever (float waitTime) {
        yield return new WaitForSeconds (waitTime);

        isFever = false;
        feverObj.SetActive (false);
        feverTap.SetActive (false);
        fever = 0;
        feverScrollbar.size = (float) fever / feverMax;
        _turnstate = TurnState.Gameing;

    }

    /// <summary>
    /// Called by OnTouchDown for each new touch on the fever collider. Random.Range with ints
    /// excludes the top value, so the extra damage is 0 to 10; feverDMG 160 gives 160 to 170.
    /// </summary>
    public void FeverAttack () {
        Instantiate (Resources.Load ("Sound/FeverHIT_Sound"));
        CreateHitParticle ("NormalHIT");

        int damage = feverDMG + UnityEngine.Random.Range (0, 11);
        CreateDamagePopup ("Damage", "Basic", damage);
        UpdateBossHP (-damage);

    }
    /// <summary>
    /// Adds charges only while below 3 and shows the shield that matches the new count.
    /// </summary>
    public void AddAndCheckShield (int number) {
        if (shield < 3) {
            shield += number;
            if (shield == 1) {
                shields[0].GetComponentInChildren<SkeletonAnimation> ().enabled = true;
                shields[0].GetComponentInChildren<Shield> ().DoAppear ();
            } else if (shield == 2) {
                shields[1].GetComponentInChildren<SkeletonAnimation> ().enabled = true;
                shields[1].GetComponentInChildren<Shield> ().DoAppear ();
            } else if (shield == 3) {
                shields[2].GetComponentInChildren<SkeletonAnimation> ().enabled = true;
                shields[2].GetComponentInChildren<Shield> ().DoAppear ();
            }
        }
    }

    /// <summary>
    /// Hides the shield for the charge just lost: going from 3 to 2 hides index 2, from 1 to 0
    /// hides index 0, and the break particle index is one higher in each case.
    /// </summary>
    public void ReduceAndCheckShield (int number) {
        if (shield > 0) {
            shield -= number;
            if (shield == 0) {
                PM.CreateShieldBreakParticle (1);
                shields[0].GetComponentInChildren<Shield> ().DoDisappear ();

            } else if (shield == 1) {
                PM.CreateShieldBreakParticle (2);
                shields[1].GetComponentInChildren<Shield> ().DoDisappear ();

            } else if (shield == 2) {
                PM.CreateShieldBreakParticle (3);
                shields[2].GetComponentInChildren<Shield> ().DoDisappear ();

            }
        }
    }

    /// <summary>
    /// Hides the combo UI and sets the count to zero; fever already gained is kept.
    /// </summary>
    public void ResetCombo () {
        comboTextGameobject.SetActive (false);
        comboImageGameobject.SetActive (false);
        combo = 0;
        comboText.text = combo.ToString ();
    }

    /// Particle ========================================================================

    public void PassParticlePos (int tmpIndex, string particleName) {
        PM.CreateParticle (tmpIndex, particleName);
    }

    public void PassNowBubbleIsMe (Transform tmpTransform) {
        PM.CreateNowBubbleParticle (tmpTransform);
    }

    /// <summary>
    /// The defender is fixed as "Fire". Returns 2 for the listed advantage pairs, 0 for the listed
    /// disadvantage pairs, and 1 for every other pair, so the result is never between 0 and 1.
    /// </summary>
    public float CheckElementCycle (string ElementAttacker) {
        float IsCycle = 1;
        string ElementDefender = "Fire";
        //火水風電土光暗
        if ((ElementAttacker == "Light" && ElementDefender == "Dark") ||
            (ElementAttacker == "Dark" && ElementDefender == "Light") ||
            (ElementAttacker == "Fire" && ElementDefender == "Wood") ||
            (ElementAttacker == "Wind" && ElementDefender == "Water") ||
            (ElementAttacker == "Water" && ElementDefender == "Fire")) {
            // With the defender fixed as Fire, only a Water attacker reaches this branch.
            IsCycle = 2;
        } else if ((ElementAttacker == "Wood" && ElementDefender == "Fire") ||
            (ElementAttacker == "Water" && ElementDefender == "Wood") ||
            (ElementAttacker == "Fire" && ElementDefender == "Water")) {
            // Against Fire, only a Wood attacker reaches this branch.
            IsCycle = 0;
        }

        return IsCycle;
    }
    public void CreateCycleParticle (float elementRatio) {
        // Exact float equality works here because CheckElementCycle only returns the literals 0,
        // 1 and 2; neutral (1) shows nothing.
        if (elementRatio == 2) {
            PM.CreateTextParticle ("Critical");
        } else if (elementRatio == 0) {
            PM.CreateTextParticle ("Weak");
        }
    }

    /// <summary>
    /// Also spawns the Critical or Weak text as a side effect. Example: a Warrior with ATK 20 gets
    /// 50*20*0.10 = 100, a Water element doubles it to 200, and Wood makes it 0. A Wizard scales
    /// with level instead: level 10 with ATK 100 gives 0.5*100 = 50. Other classes keep ATK
    /// unchanged before the element ratio.
    /// </summary>
    public int CountElementDamage (string classes, int ATK, string element, int heroLV) {
        float ElementRatio = CheckElementCycle (element);

        CreateCycleParticle (ElementRatio);
        if (classes == "Warrior") {
            ATK = (int) ((50 * ATK) * 0.10f);
        } else if (classes == "Archer") {
            ATK = (int) ((50 * ATK) * 0.05f);
        } else if (classes == "Wizard") {
            ATK = (int) ((heroLV * 0.050f) * (ATK));
        }

        ATK = (int) (ATK * ElementRatio);

        return ATK;
    }

    /// <summary>
    /// Warrior, Archer and Wizard get a 1.2x hit truncated to int, so ATK 25 gives 30; Lancer,
    /// Priest and any other string keep ATK as it is.
    /// </summary>
    public int CountBasicDamage (string classes, int ATK) {

        if (classes == "Warrior" || classes == "Archer" || classes == "Wizard") {
            ATK = (int) (ATK * 1.2f);
        }

        return ATK;
    }
    /// <summary>
    /// Any damageType other than Damage or Heal shows nothing.
    /// </summary>
    public void CreateDamagePopup (string damageType, string element, int damage) {
        if (damageType == "Damage") {
            CDT.CreateDamagePopup (damage, element);
        } else if (damageType == "Heal") {
            CDT.PopupHealDamage (damage);
        }
    }
    public void BossHurtAnimation () {
        BA.DoHurt ();
    }
    public void CreateHitParticle (string whichSkill) {
        PM.CreateHitParticle (whichSkill);

    }
}

/*
 * Holds one hero's stats and turns each energy gain into either a class skill or a basic attack
 * against the boss, routing every effect through GameController. Start maps the inspector indices
 * to the object's tag and to the class string that every skill branch compares against. Each
 * AddHeroEnergy call fires the class skill and zeroes energy once energyMax is reached, and
 * otherwise makes a basic attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 角色本身
/// A hero on the field: its element and class come from inspector indices, and its stats come
/// from LevelHandler.
/// </summary>
public class Hero : MonoBehaviour {
    /// <summary>
    /// Index into TargetZoneElement, 0 to 7. The chosen string becomes the GameObject tag, so
    /// Unity's tag list must contain it.
    /// </summary>
    public int ElementNum;
    /// <summary>
    /// Index into classesAll, 0 to 4.
    /// </summary>
    public int classesNumber;
    public int energyMax; // 技能能量最大值
    public int energy = 0; // 技能能量
    public int Hero_LV = 1; // 英雄等級
    private string[] TargetZoneElement = new string[8] { "Wood", "Water", "Fire", "Electric", "Dark", "Sword", "Shield", "Heart" }; //角色屬性
    private string[] classesAll = new string[5] { "Warrior", "Archer", "Wizard", "Lancer", "Priest" }; //角色職業

    /// <summary>
    /// Hit particle names by use: 0 for basic attacks, 1 for the Archer skill, 2 for the Priest
    /// skill, 3 for the Warrior skill.
    /// </summary>
    private string[] hitParticleName = new string[4] { "NormalHIT", "ArcherHit", "PriestHit", "WarriorHit" };
    public string classes; //角色職業
    public Text energyText;

    public int Hero_HP; //角色血量
    public int Hero_ATK; //角色傷害

    public HeroAnimation HA;
    public GameController GC;
    public PlayScoreAnimation PSA;
    void Start () {

        gameObject.tag = TargetZoneElement[ElementNum];

        classes = classesAll[classesNumber];
    }

    void Update () {

    }

    /// <summary>
    /// Every call ends in CheckHeroEnergyMax, so each energy gain also attacks: a skill at the
    /// threshold, or a basic attack below it.
    /// </summary>
    public void AddHeroEnergy (int number, string element, int IndexPos) {

        energy += number;

        CheckHeroEnergyMax (element, IndexPos);
        energyText.text = energy.ToString ();

    }
    void CheckHeroEnergyMax (string element, int IndexPos) {

        // Energy that jumps past energyMax in one call still triggers the skill.
        if (energy >= energyMax) {
            if (HA != null) {
                HA.DoSkill ();
            }
            if (GC != null) {
                GC.PassParticlePos (IndexPos, "Element");

                if (classes == "Priest") {
                    SkillHeal ();
                } else if (classes == "Lancer") {
                    SkillShield ();

                } else if (classes == "Warrior") {
                    // Example: ATK 100 at level 10 gives 100*10*0.05 + 120 = 170.
                    int tmpDMG = (int) ((Hero_ATK * Hero_LV * 0.05f) + (Hero_ATK * 1.2f));
                    GC.CreateHitParticle (hitParticleName[3]);
                    GC.UpdateBossHP (-tmpDMG);
                    GC.CreateDamagePopup ("Damage", "Space", tmpDMG);
                    GC.BossHurtAnimation ();
                } else if (classes == "Archer") {
                    // Example: ATK 100 at level 10 gives 35 + 150 = 185.
                    int tmpDMG = (int) ((Hero_ATK * Hero_LV * 0.035f) + (Hero_ATK * 1.5f));
                    GC.CreateHitParticle (hitParticleName[1]);
                    GC.UpdateBossHP (-tmpDMG);
                    GC.CreateDamagePopup ("Damage", "Space", tmpDMG);
                    GC.BossHurtAnimation ();
                } else if (classes == "Wizard") {
                    // Example: ATK 100 at level 10 gives 60. When a PlayScoreAnimation is
                    // assigned, the Wizard also adds a tenth of ATK to bonusGold.
                    int tmpDMG = (int) ((Hero_ATK * Hero_LV) * 0.060f);
                    GC.UpdateBossHP (-tmpDMG);
                    GC.CreateDamagePopup ("Damage", "Space", tmpDMG);
                    GC.BossHurtAnimation ();
                    if (PSA) {
                        PSA.bonusGold += (int) (Hero_ATK * 0.10f);

                    }
                }

            }
            // Energy is reset even when GC is null, so reaching the threshold always spends it.
            energy = 0;
        } else {
            BasicAttack ();
        }
    }
    IEnumerator WaitAndResetEnergy (float waitTime) {
        yield return new WaitForSeconds (waitTime);

    }
    /// <summary>
    /// Needs HA and GC assigned.
    /// </summary>
    public void BasicAttack () {

        HA.DoAttack ();

        int tmpDMG = GC.CountBasicDamage (classes, Hero_ATK);
        GC.CreateHitParticle (hitParticleName[0]);
        GC.UpdateBossHP (-tmpDMG);
        GC.CreateDamagePopup ("Damage", TargetZoneElement[ElementNum], tmpDMG);
    }

    /// <summary>
    /// Only Priest, Lancer and Warrior heal: Priest for half of ATK, the other two for a tenth,
    /// each truncated. Heals pass through UpdateTeamHP, so an active shield halves them and spends
    /// a charge.
    /// </summary>
    public void BasicHeal () {
        if (classes == "Priest") {
            int tmpHeal = (int) (Hero_ATK * 0.5f);

            HA.DoAttack ();

            GC.CreateDamagePopup ("Heal", "Space", tmpHeal);
            GC.UpdateTeamHP (tmpHeal);
        } else if (classes == "Lancer" || classes == "Warrior") {
            int tmpHeal = (int) (Hero_ATK * 0.1f);
            HA.DoAttack ();

            GC.CreateDamagePopup ("Heal", "Space", tmpHeal);
            GC.UpdateTeamHP (tmpHeal);
        }

    }

    /// <summary>
    /// Shows a damage number based on current team HP and level, plays the boss hurt animation and
    /// adds one shield charge; boss HP is left unchanged. Example: team HP 2000, level 10 and ATK
    /// 100 give 300 + 120 = 420.
    /// </summary>
    void SkillShield () {
        int tmpDMG = (int) ((GC.teamHp * Hero_LV * 0.015f) + (Hero_ATK * 1.2f));
        GC.CreateDamagePopup ("Damage", "Space", tmpDMG);
        GC.BossHurtAnimation ();
        GC.AddAndCheckShield (1);
    }

    /// <summary>
    /// Priest skill heals 0.8 of ATK, so ATK 100 heals 80 before any shield halving.
    /// </summary>
    void SkillHeal () {

        int tmpHeal = (int) (Hero_ATK * 0.8f);
        GC.CreateHitParticle (hitParticleName[2]);
        GC.CreateDamagePopup ("Heal", "Space", tmpHeal);
        GC.UpdateTeamHP (tmpHeal);

    }

    /// <summary>
    /// Needs a CreateDamageText on the hero itself, which receives the negated damage.
    /// </summary>
    public void ElementAttack () {

        HA.DoAttack ();
        int tmpDMG = GC.CountBasicDamage (classes, Hero_ATK);
        GC.UpdateBossHP (-tmpDMG);
        GetComponent<CreateDamageText> ().CreateDamagePopup (-tmpDMG, TargetZoneElement[ElementNum]);
    }
}

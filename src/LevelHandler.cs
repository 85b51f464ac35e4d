/*
 * Sets up a battle scene: spawns the boss prefab from Resources/Boss named by the selected level,
 * starts the battle music, and copies saved HP, ATK and level into five heroes.
 */
using UnityEngine;

public class LevelHandler : MonoBehaviour {
    public GameObject tmp;
    public Hero[] Heroes;
    public MusicHandler MH;
    void Awake () {
        tmp = Instantiate (Resources.Load ("Boss/" + PlayerAndLevelSaveData.gm.SelectedLevelName, typeof (GameObject))) as GameObject;
        MH = GameObject.Find ("MusicBox").GetComponent<MusicHandler> ();
    }
    // Use this for initialization
    void Start () {
        MH.EnterBattle ();
        initHeroProperty ();

    }

    void initHeroProperty () {
        // Fixed count of 5: Heroes and the three save arrays need at least five entries.
        for (int i = 0; i < 5; i++) {
            Heroes[i].Hero_HP = PlayerAndLevelSaveData.gm.HeroHP[i];
            Heroes[i].Hero_ATK = PlayerAndLevelSaveData.gm.HeroATK[i];
            Heroes[i].Hero_LV = PlayerAndLevelSaveData.gm.HeroLV[i];

        }
    }
}

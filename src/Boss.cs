/*
 * Times the boss's attacks: only during the Gameing turn state, frame time builds up and every 10
 * seconds the boss animation is asked to attack, which deals bossATK to the team.
 */
using UnityEngine;

public class Boss : MonoBehaviour {

    public int bossATK = 180;

    private float attackTime;
    private float attackTimeMax = 10f;

    public bool isSkullSkill;
    public bool isSkullSkillAttacked;

    public BossAnimation BA;
    public GameController GC;

    void Awake () {
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void Start () {
        bossATK = PlayerAndLevelSaveData.gm.MonsterATK;
    }

	void Update () {
        if(GC._turnstate == GameController.TurnState.Gameing){

            // Sets the flag that the next attack reads to double its damage.
            if(isSkullSkill){
                isSkullSkill = false;
                isSkullSkillAttacked = true;
            }

            attackTime += Time.deltaTime;

            if(attackTime >= attackTimeMax) {
                attackTime = 0;
                Attack();
            }
        }
	}

    private void Attack () {
        BA.DoAttack();
    }
}

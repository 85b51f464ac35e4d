/*
 * Plays a Spine boss's animations and carries out its attacks. On start the arrive animation runs
 * once for its own duration, then idle loops and the game controller is switched to the Gameing
 * state, which lets the boss timer begin. Each attack picks a skill animation, waits one second,
 * flashes the screen red and subtracts the boss's attack from team HP, doubled once if the skull
 * flag is set.
 */
using UnityEngine;
using System.Collections;

public class BossAnimation : MonoBehaviour {

	[SpineAnimation("", "")]
	public string idleAnimation;
	[SpineAnimation("", "")]
	public string attackAnimation;
	[SpineAnimation("", "")]
	public string attack2Animation;
	[SpineAnimation("", "")]
	public string hurtAnimation;
	[SpineAnimation("", "")]
	public string arriveAnimation;
    [SpineAnimation("", "")]
    public string deadAnimation;

    public float arriveTime = 5.4f;

	SkeletonAnimation skeletonAnimation;
	public Fading FA;
    public GameController GC;
    public Boss BS;
	
	void Awake () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        FA = GameObject.FindGameObjectWithTag("GameController").GetComponent<Fading>();
        BS = gameObject.GetComponent<Boss>();
	}

    void Start () {
        StartCoroutine("ArriveAndWait");
    }
	
	void Update () {
	}

    /// <summary>
    /// Counts the non-empty attack animations and picks one at random; e.g. with both set,
    /// Random.Range(0, 2) yields 0 for the first or 1 for the second, and with only the second set
    /// the count is 1, the roll is 0 and the empty first is passed over.
    /// </summary>
    private string UseWhichSkill () {

            int haveSkills = 0;                    //在有幾個技能

            if(attackAnimation != string.Empty)
                haveSkills++;
            if(attack2Animation != string.Empty)
                haveSkills++;

            haveSkills = Random.Range(0, haveSkills);   //Random Number between 0 and How many skills exist; 

            string skill = string.Empty;         // where all the skills go
            if(haveSkills == 0 && attackAnimation != string.Empty)
               skill = attackAnimation;
            else
               skill = attack2Animation;

        return skill;
    }

	public void DoAttack () {
		StartCoroutine("WaitAndAttack");
	}

    public void DoHurt () {
        WaitAndHurt();
    }

    public void DoDead () {
        skeletonAnimation.state.SetAnimation(0, deadAnimation, false);
    }
	
    IEnumerator ArriveAndWait () {
        skeletonAnimation.loop = false;
        skeletonAnimation.AnimationName = arriveAnimation;
        Debug.Log(skeletonAnimation.state.GetCurrent(0).Animation.duration);
        // Waiting for the clip's real duration overwrites the inspector arriveTime value, so idle
        // starts exactly when arrival ends.
        arriveTime = skeletonAnimation.state.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(arriveTime);
        skeletonAnimation.loop = true;
        skeletonAnimation.state.SetAnimation(0, idleAnimation, true);
        GC._turnstate = GameController.TurnState.Gameing;
	}

	IEnumerator WaitAndAttack () {
        string whichSkill = UseWhichSkill();
		skeletonAnimation.state.SetAnimation(0, whichSkill, false);
        skeletonAnimation.state.AddAnimation(0, idleAnimation, true, 0);
        yield return new WaitForSeconds(1f);
        FA.GotAttack();
        
		if(BS.isSkullSkillAttacked){ //若被骷髏技能攻擊
            // The skull flag is cleared here, so only one attack is doubled.
            GC.UpdateTeamHP(-BS.bossATK*2);
            BS.isSkullSkillAttacked = false;
		}else{
            GC.UpdateTeamHP(-BS.bossATK);
		}

        yield return new WaitForSeconds(1.7f);
	}

    void WaitAndHurt () {
        if(skeletonAnimation.AnimationName != attackAnimation && skeletonAnimation.AnimationName != attack2Animation) { //跳過攻擊動畫
            skeletonAnimation.state.SetAnimation(0, hurtAnimation, false);
            skeletonAnimation.state.AddAnimation(0, idleAnimation, true, 0);
        }
    }
}

/*
 * Drives one hero's Spine skeleton on track 0: idle loops by default, and attack or cast clips
 * play once before idle is queued to loop again. Hero calls DoAttack and DoSkill, clip names are
 * chosen in the inspector, and an empty name counts as not set.
 */
using UnityEngine;
using Spine.Unity;
using System;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;
public class HeroAnimation : MonoBehaviour {

    SkeletonAnimation skeletonAnimation;

    [SpineAnimation ("", "")]
    public string idleAnimation;

    [SpineAnimation ("", "")]
    public string attackAnimation;
    [SpineAnimation ("", "")]
    public string attack2Animation;
    [SpineAnimation ("", "")]
    public string CastAnimation;

    private string currentAnimation = string.Empty;

    void Awake () {
        skeletonAnimation = GetComponent<SkeletonAnimation> ();
    }

    void Start () {
        skeletonAnimation.state.Event += Event;
        skeletonAnimation.state.End += (AnimationState state, int trackIndex) => {
        };

        // Starts idle looping on track 0; the other methods replace it and then queue it again.
        skeletonAnimation.state.SetAnimation (0, idleAnimation, true);
    }
    public void Event (AnimationState state, int trackIndex, Spine.Event e) {
    }

    void Update () {

    }

    public void DoAttack () {
        // A current cast clip is not interrupted, so attacks that arrive while it plays are
        // dropped.
        if (skeletonAnimation.AnimationName != CastAnimation) {
            string attackSkill = UseWhichSkill ();
            skeletonAnimation.state.SetAnimation (0, attackSkill, false);
            // 之后播放待机动画 circle 是否循环
            WaitAndAttack ();
        }

    }
    /// <summary>
    /// Plays the cast clip when one is set and falls back to a normal attack when CastAnimation is
    /// empty.
    /// </summary>
    public void DoSkill () {
        if (CastAnimation != string.Empty) {
            if (skeletonAnimation.AnimationName != string.Empty) {
                skeletonAnimation.state.SetAnimation (0, CastAnimation, false);
                // 之后播放待机动画 circle 是否循环
                WaitAndAttack ();
            }
        } else {
            DoAttack ();
        }

    }

    /// <summary>
    /// Picks at random among the attack clips that are set. With only attack2 set, the count is 1
    /// and index 0 falls to attack2Animation.
    /// </summary>
    private string UseWhichSkill () {
        // With both clips set, Random.Range(0, 2) gives 0 or 1 with equal chance. With neither
        // set, the count stays 0, Range(0, 0) returns 0, and the empty attack2 name is returned.
        int skillNum = 0;
        // 判斷有幾種攻擊動畫  1 種就普通  2 種或是跟 skill 一起算 2 種 否則  0
        if (attackAnimation != string.Empty) {
            skillNum++;
        }
        if (attack2Animation != string.Empty) {
            skillNum++;
        }

        skillNum = UnityEngine.Random.Range (0, skillNum);

        string string2Return = string.Empty;
        if (skillNum == 0 && attackAnimation != string.Empty) {
            string2Return = attackAnimation;
        } else {
            string2Return = attack2Animation;
        }

        return string2Return;
    }

    private void WaitAndAttack () {
        // A delay of 0 queues idle to start when the current track 0 clip ends.
        skeletonAnimation.state.AddAnimation (0, idleAnimation, true, 0);
    }

}

/*
 * Plays one Spine animation, picked by hero index from an inspector-set list, once on track 0 of
 * this object's SkeletonAnimation.
 */
using UnityEngine;
using Spine.Unity;
public class BigHeroAnimation : MonoBehaviour
{

    [SpineAnimation("", "")]
    public string[] HeroAnimation;

    SkeletonAnimation skeletonAnimation;

    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    public void SetHeroAnimation(int heroIndex)
    {
        skeletonAnimation.state.SetAnimation(0, HeroAnimation[heroIndex], false);
    }

}

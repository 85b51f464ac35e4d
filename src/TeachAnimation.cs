/*
 * Exposes six tutorial animations, three per language. Each one starts on track 0 of this object's
 * SkeletonAnimation and replaces whatever is playing there. The 01 clips play once; the 02 and 03
 * clips loop until they are replaced. Awake caches the component, so these methods need Awake to
 * have run first.
 */
using UnityEngine;

using Spine.Unity;

public class TeachAnimation : MonoBehaviour
{
    [SpineAnimation]
    public string CN01_animation;

    [SpineAnimation]
    public string CN02_animation;

    [SpineAnimation]
    public string CN03_animation;

    [SpineAnimation]
    public string EN01_animation;

    [SpineAnimation]
    public string EN02_animation;

    [SpineAnimation]
    public string EN03_animation;

    SkeletonAnimation skeletonAnimation;

    void Awake () 
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    public void CN01Animation()
    {
        skeletonAnimation.state.SetAnimation(0, CN01_animation, false);
    }

    public void CN02Animation()
    {
        skeletonAnimation.state.SetAnimation(0, CN02_animation, true);
    }

    public void CN03Animation()
    {
        skeletonAnimation.state.SetAnimation(0, CN03_animation, true);
    }


    public void EN01Animation()
    {
        skeletonAnimation.state.SetAnimation(0, EN01_animation, false);
    }

    public void EN02Animation()
    {
        skeletonAnimation.state.SetAnimation(0, EN02_animation, true);
    }

    public void EN03Animation()
    {
        skeletonAnimation.state.SetAnimation(0, EN03_animation, true);
    }
}

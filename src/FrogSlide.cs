/*
 * A slide that plays a randomly weighted mix of left and right slide animations when something
 * snaps onto it. It releases the rider when the animation fires its "Release" key frame. The
 * release waits until the end of the frame. PreSave moves both slide animations to their end pose
 * and releases any rider, so the saved state never has a rider mid-slide.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.Events;

public class FrogSlide : SnapperHolderAnimation
{
    [SerializeField]
    protected Animation m_Animation;

    private const string m_SlideAnimationLeft = "FrogSlideLeft";
    private const string m_SlideAnimationRight = "FrogSlideRight";
    private const string m_SlideAnimationIdle = "FrogSlideIdle";

    public override void ActionDown(Vector3 mousePosition, int index)
    {
        base.ActionDown(mousePosition, index);

        SoundManager.Instance.CreateAudio(MountainSounds.Floor3.FrogSlideClick, 0, false, transform);
    }

    public override void Snap(Snapper snapper)
    {
        base.Snap(snapper);

        // The two weights always add up to 1. For example, a = 0.3 gives 0.3 left and 0.7 right.
        float a = Random.value;
        m_Animation.Blend(m_SlideAnimationLeft, a);
        m_Animation.Blend(m_SlideAnimationRight, 1 - a);
    }

    public override void Release(Snapper snapper)
    {
        base.Release(snapper);

        m_Animation.Play(m_SlideAnimationIdle);
    }

    public override void AnimationKeyFrame(string key)
    {
        if (key == "Release" && GetAnySnappedSnapper() != null)
        {
            // Stopping earlier coroutines keeps at most one delayed release waiting.
            StopAllCoroutines();
            StartCoroutine(DelayedRelease());
        }
    }

    IEnumerator DelayedRelease()
    {
        yield return new WaitForEndOfFrame();
        // The snapper is checked again, because it may have been released during the wait.
        var snapped = GetAnySnappedSnapper();
        if (snapped != null)
        {
            ForcedRelease(snapped);
        }
    }

    public override void PreSave()
    {
        // Setting both clips to normalizedTime 1 and calling Sample applies their final pose at
        // once, without playing them.
        m_Animation[m_SlideAnimationLeft].normalizedTime = 1;
        m_Animation[m_SlideAnimationRight].normalizedTime = 1;
        m_Animation.Sample();

        var snapped = GetAnySnappedSnapper();
        if (snapped != null)
        {
            ForcedRelease(snapped);
        }

        base.PreSave();
    }
}

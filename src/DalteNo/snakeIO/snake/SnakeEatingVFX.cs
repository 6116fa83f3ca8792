/*
 * Plays a short pulse on a snake when it eats: the head skin scales up and back, and a wave of
 * body parts behind it does the same with growing delays. Calls closer together than
 * minTimeBetweenVFX are dropped. Each part is reset to a base scale before its tween, so repeated
 * pulses do not stack growth. FinishBodyPartTweens lets other code force a body part's tweens to
 * their end.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
public class SnakeEatingVFX : MonoBehaviour
{
    #region public

    public SnakeRefsCore snakeRefsCore;
    public Ease headEase;
    public Ease ease;

    [Header("Head params")]
    public float headScaleUpDuration = 0.2f;
    public float headScaleUpRelativeAddition = 0.3f;

    /// <summary>
    /// Base body scale that each pulse resets to; it is not serialized, so it stays Vector3.zero
    /// until code assigns it.
    /// </summary>
    [System.NonSerialized]
    public Vector3 bodyStartScale;

    [Header("Body params")]
    public float scaleUpDuration = 0.2f;

    public float scaleUpMultiplier = 2f;

    [Header("set to bigger than 'scale up duration * 2'  to avoid scale getting bigger")]
    public float minTimeBetweenVFX = 0.5f;

    public float delayForNextBodyPart = 0.1f;
    public int pulseBodyPartsCount = 15;

    #endregion

    #region private

    private Tween headTweener;
    /// <summary>
    /// Time.timeSinceLevelLoad of the last accepted pulse. It starts at 0, so pulses in the first
    /// minTimeBetweenVFX seconds after load are skipped.
    /// </summary>
    private float vfxStartTime;
    private Vector3 headStartScale;

    #endregion

    [EditorButton()]
    public void PlayEatingVFX()
    {
        var now = Time.timeSinceLevelLoad;

        if (now - vfxStartTime < minTimeBetweenVFX)
        {
            return;
        }

        vfxStartTime = Time.timeSinceLevelLoad;


        var bodyParts = snakeRefsCore.snakeModule.snakeBodyParts;


        SnakeHeadModule snakeHeadModule = snakeRefsCore.snakeHeadModule;
        Transform skinTransform = snakeHeadModule.skinTransform;
        // Captured on the first pulse, while x is still the default 0, then reused so the head
        // always tweens from its original size.
        if (headStartScale.x == .0f)
        {
            headStartScale = skinTransform.localScale;
        }


        skinTransform.localScale = headStartScale;
        // For example, x = 1 with the default 0.3 gives 1.3; the two yoyo loops go up and then
        // back.
        float newScale = headStartScale.x + headScaleUpRelativeAddition;
        headTweener = skinTransform.DOScale(newScale, headScaleUpDuration).SetLoops(2, LoopType.Yoyo).SetEase(headEase);


        if (bodyParts.Count < 2) return;
        // Index 0 is skipped, so with the default 15 at most 14 parts pulse. Part i starts after i
        // * delayForNextBodyPart, so part 5 starts at 0.5 s.
        int pulseBodyMaxCount = Mathf.Min(bodyParts.Count, pulseBodyPartsCount);

        SnakeBodyPart bodyPart = bodyParts[1];
        Transform bodyTransform = bodyPart.bodyMeshRenderer.transform;
        // The target comes from part 1's scale at this moment, before the loop resets it to
        // bodyStartScale.
        Vector3 scaleUpVector = bodyTransform.localScale * scaleUpMultiplier;

        float newDelay = 0;

        for (int i = 1; i < pulseBodyMaxCount; i++)
        {
            bodyPart = bodyParts[i];
            bodyTransform = bodyPart.bodyMeshRenderer.transform;
            newDelay = i * delayForNextBodyPart;

            //reset size to latest base size
            bodyTransform.localScale = bodyStartScale;

            bodyTransform.DOScale(scaleUpVector, scaleUpDuration).SetLoops(2, LoopType.Yoyo).SetDelay(newDelay).SetEase(ease);
        }
    }

    /// <summary>
    /// Completes the tweens on the part's mesh transform so they stop at once in their end state.
    /// </summary>
    public void FinishBodyPartTweens(SnakeBodyPart bodyPart)
    {
        bodyPart.bodyMeshRenderer.transform.DOComplete();
        bodyPart.bodyMeshRenderer.transform.DOComplete();
        bodyPart.bodyMeshRenderer.transform.DOComplete();
        bodyPart.bodyMeshRenderer.transform.DOComplete();
    }
}
}

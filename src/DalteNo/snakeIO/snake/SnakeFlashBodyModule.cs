/*
 * Flashes a snake's body white by swapping body part materials. FlashSnakeBodyWhite applies the
 * white material and schedules FlashBack. FlashBack restores the skin material and, until
 * numberOfFlashes is reached, schedules the next white flash. The two methods alternate through
 * one shared timer and flashCount, and the ET_ methods are editor tests on a single part.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
public class SnakeFlashBodyModule : MonoBehaviour
{
    public Material whiteMaterial;

    public SnakeRefsCore snakeRefsCore;

    public float flashDuration = 0.145f;

    public float flashBackDuration = 0.145f;
    public int numberOfFlashes = 1;

    public int maxBodyPartsToFlash = 100;


    #region private

    [Header("Public for debug")]

    #endregion

    #region TEst

    [Header("Test")]
    public SnakeBodyPart testSnakeBodyPart;

    #endregion

    private Timer timer;

    private int flashCount;
    private bool isFlashing;

    [EditorButton()]
    void ET_KeepBodyWhite()
    {
        testSnakeBodyPart.bodyMeshRenderer.material = whiteMaterial;
    }

    [EditorButton()]
    void ET_ChangeColor()
    {
        // Reading Renderer.material gives this renderer its own material instance, so the random
        // colour affects only the test part.
        Material mat = testSnakeBodyPart.bodyMeshRenderer.material;
        mat.color = Random.ColorHSV();
        testSnakeBodyPart.bodyMeshRenderer.material = mat;
    }

    [EditorButton()]
    public void FlashSnakeBodyWhite()
    {
        var bodyParts = snakeRefsCore.snakeModule.snakeBodyParts;
        int bodyPartsCount = bodyParts.Count;
        SnakeBodyPart snakeBodyPart;

        // Needs at least two parts, a renderer on part 1 and a skin material to restore later;
        // otherwise nothing changes.
        if (bodyPartsCount < 2) return;

        var body1Part = bodyParts[1];
        if (body1Part.bodyMeshRenderer == null ||
            snakeRefsCore.snakeSkinModule.bodyPartMaterial == null) return;

        isFlashing = true;

        // Part 0 is skipped; with 120 parts and the default cap of 100, parts 1 to 99 turn white.
        for (int i = 1, maxCount = Mathf.Min(bodyPartsCount, maxBodyPartsToFlash); i < maxCount; i++)
        {
            snakeBodyPart = bodyParts[i];
            snakeBodyPart.bodyMeshRenderer.material = whiteMaterial;
        }

        Timer.Cancel(timer);
        timer = Timer.Register(flashDuration, FlashBack, null, false, false, this);
    }

    public void FlashBack()
    {
        var bodyParts = snakeRefsCore.snakeModule.snakeBodyParts;
        int bodyPartsCount = bodyParts.Count;
        SnakeBodyPart snakeBodyPart;

        for (int i = 1, maxCount = Mathf.Min(bodyPartsCount, maxBodyPartsToFlash); i < maxCount; i++)
        {
            snakeBodyPart = bodyParts[i];
            snakeBodyPart.bodyMeshRenderer.material = snakeRefsCore.snakeSkinModule.bodyPartMaterial;
        }

        flashCount++;

        // With numberOfFlashes at 2, the sequence is white, back (count 1), white, back (count 2),
        // and then the count resets to 0 for the next call.
        if (flashCount < numberOfFlashes)
        {
            timer = Timer.Register(flashBackDuration, FlashSnakeBodyWhite, null, false, false, this);
        }
        else
        {
            flashCount = 0;
        }
    }
}
}

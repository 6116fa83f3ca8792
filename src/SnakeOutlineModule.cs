/*
 * Adds or updates an Outline on the head mesh, colored by the selected skin, obeying the enable
 * flag and the local-player-only flag. DisableOutline turns off the outline this component last
 * set up.
 */
using Assets.com.DalteNo.snakeIO.snake;
using outlineAssetNamespaceMine;
using UnityEngine;

public class SnakeOutlineModule : MonoBehaviour
{
    public SnakeRefsCore snakeRefsCore;

    public bool enableOutline = true;
    public bool enableForLocalPlayerOnly = true;
    public float outlineWidth = 2;
    public Outline.Mode outlineMode = Outline.Mode.OutlineVisible;

    private Outline outline;


    public void EnableAndTryAddOutline()
    {
        this.enableOutline = true;
        TryAddOutline();
    }



    [EditorButton]
    public void TryAddOutline()
    {
        if (!this.enableOutline)
        {
            return;
        }

        // Non-local snakes get no outline while enableForLocalPlayerOnly is set.
        if (this.enableForLocalPlayerOnly && !snakeRefsCore.IsLocalPlayer())
        {
            return;
        }
    

        Transform transformMine = snakeRefsCore.snakeSkin_3DModelHeadRefs.headMeshRenderer.transform;
        // An existing Outline is reused, so repeated calls update it rather than stacking
        // components.
        Outline outline = transformMine.GetComponent<Outline>();
        if(outline == null)
        {
            outline = transformMine.gameObject.AddComponent<Outline>();
        }
        outline.OutlineColor = snakeRefsCore.snakeSkinModule.selectedSkin.headOutlineColor;
        outline.OutlineWidth = outlineWidth;
        outline.OutlineMode = outlineMode;
        
        outline.enabled = true;
        this.outline = outline;
    }


    [EditorButton]
    public void DisableOutline()
    {
        this.enableOutline = false;

        // Only set after a TryAddOutline that got past its checks, so before that there is nothing
        // to disable.
        if(outline != null)
        {
            outline.enabled = false;
        }
    }
}

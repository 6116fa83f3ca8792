/*
 * Lets a snake be eaten by a larger one: CanBeEaten compares sizes, and GetEatenActions runs once,
 * firing OnGotEaten, optionally hiding the parent and cutting the snake's parts into energy.
 */
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.packs.ioPack.eat
{
    public class IOEatablePlayer : MonoBehaviour
    {
    public SnakeRefsCore snakeRefsCore;
    public Assets.com.cyborgAssets.packs.ioPack.player.IOPlayerRefsCore ioPlayerRefsCore;
    public long points;
    public UnityEvent OnGotEaten;
    public bool autoDeactivateOnEat;
    public Transform parentToDeactivate;

    [Header("public for debug")]
    public bool isEaten;

    public bool CanBeEaten(int attackerSizeLevel)
    {
        if (isEaten)
            return false;

        // Strictly larger only: an attacker at level 4 eats a level 3 snake, but level 3 against 3
        // returns false.
        if (attackerSizeLevel > ioPlayerRefsCore.ioPlayerData.SizeLevel)
            return true;
        else
            return false;
    }

        [EditorButton]
        public void GetEatenActions()
        {
            if (isEaten)
                return;

            isEaten = true;
            OnGotEaten.Invoke();

            if (autoDeactivateOnEat)
            {
                
                    this.parentToDeactivate.gameObject.SetActive(false);
                
            }

            // The cut starts at index 3 for the local player and at 0 for any other player type.
            int sizeToCut = 0;
            if (snakeRefsCore.playerType == PlayerType.LocalPlayer)
            {
                sizeToCut = 3;
            }
            snakeRefsCore.snakeSizeModule.CutAllPartsFromAndCreateEnergy(sizeToCut);


        }

    }
}

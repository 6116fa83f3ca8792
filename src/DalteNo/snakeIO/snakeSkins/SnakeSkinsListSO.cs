/*
 * Holds every snake skin and hands them out at random without repeats. temporaryList is a draw
 * pool that is refilled from list on enable and whenever it empties, so each skin is drawn once
 * per cycle. The filtered draw keeps pulling from that pool until a skin differs from the local
 * player's skin and colour. The skin also must not share a non-zero visibility colour with the
 * ground.
 */
using System;
using System.Collections.Generic;
using Assets.com.DalteNo.snakeIO.groundSkins;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snakeSkins
{
    public class SnakeSkinsListSO : ScriptableObject
    {
        public List<SnakeSkinSO> list;

        public List<SnakeSkinSO> temporaryList;

        private void OnEnable()
        {
            ResetTemporaryList();
        }

        [EditorButtonAttributeScriptableObject]
        void ResetTemporaryList()
        {
            temporaryList.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                temporaryList.Add(list[i]);
            }
        }

        public SnakeSkinSO GetRandomUniqueSkin_FromPlayer_FromGround(SnakeSkinSO localPlayerSkin, GroundSkin groundSkin)
        {
            SnakeSkinSO skin = GetRandomUniqueSkin();

            // Capped at 2500 redraws; if none passes, the last skin drawn is returned anyway. Each
            // rejected draw is also removed from the pool for the current cycle.
            for (int i = 0; i < 2500; i++)
            {
                if (skin != localPlayerSkin && skin.color != localPlayerSkin.color) //break condition 1
                {
                    // A zero visibility colour on either side means there is no ground constraint.
                    if (skin.colorToPreventGroundVisibility == 0 || groundSkin.colorToPreventVisibility == 0) //break condition 2
                        break;
                    else
                    {
                        if (groundSkin.colorToPreventVisibility != skin.colorToPreventGroundVisibility) //break condition 3
                            break;
                    }
                }
                skin = GetRandomUniqueSkin();
            }
            return skin;
        }

        [EditorButtonAttributeScriptableObject]
        public SnakeSkinSO GetRandomUniqueSkin()
        {
            if(temporaryList.Count <= 0)
            {
                ResetTemporaryList();
            }
            // The integer overload of Random.Range excludes the upper bound, so rnd is always a
            // valid index into the pool.
            int rnd = UnityEngine.Random.Range(0, temporaryList.Count);
            SnakeSkinSO skin = temporaryList[rnd];
            // Removing the drawn skin is what stops repeats until the pool is refilled.
            temporaryList.RemoveAt(rnd);
            return skin;
        }
    }
}

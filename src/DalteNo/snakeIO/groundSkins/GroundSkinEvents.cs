/*
 * Static event raised by GroundSkinsModule.ActivateSkin after each skin change; the null check
 * skips it when nothing subscribes.
 */
using System;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.groundSkins
{
    public class GroundSkinEvents
    {
        public static event Action GroundSkinChanged;

        [EditorButton]
        public static void LaunchGroundSkinChanged()
        {
            if (GroundSkinChanged != null)
            {
                GroundSkinChanged();
            }
        }
    }
}

/*
 * Static event raised when the local player changes skin; LaunchLocalPlayerChangedSkin invokes it
 * only when a handler is subscribed.
 */
using System;
using Object = UnityEngine.Object;

namespace Assets.com.DalteNo.snakeIO.snake
{
public class SnakeEvents
{
#pragma warning disable S3264
#pragma warning disable S2223
    public static event Action LocalPlayerChangedSkin;
#pragma warning restore S2223
#pragma warning restore S3264

    [EditorButton()]
    public static void LaunchLocalPlayerChangedSkin()
    {
        if (LocalPlayerChangedSkin != null)
        {
            LocalPlayerChangedSkin();
        }
    }
}
}

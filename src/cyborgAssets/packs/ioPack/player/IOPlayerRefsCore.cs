/*
 * Groups a player's data and eatable-player components so other scripts reach both through one
 * reference.
 */
using Assets.com.cyborgAssets.packs.ioPack.eat;
using UnityEngine;

namespace Assets.com.cyborgAssets.packs.ioPack.player
{
    public class IOPlayerRefsCore : MonoBehaviour
    {
    public IOPlayerData ioPlayerData;
    public IOEatablePlayer ioEatablePlayer;
    }
}

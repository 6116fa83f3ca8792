/*
 * Holds the tag names for eatable objects and eatable players.
 */
namespace Assets.com.cyborgAssets.packs.ioPack.constants
{

    public class IOTags 
    {
        public const string IOEatableObject = "IOEatableObject";
        public const string IOEatablePlayer = "IOEatablePlayer";
    }
}

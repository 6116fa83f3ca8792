/*
 * Wraps an index into the range 0 to arrayLength-1 even when it is negative: Mod(-1, 5) gives 4.
 */
namespace Assets.com.cyborgAssets.utils.math
{
    public class MathCyborg
    {
        public static int Mod(int index, int arrayLength)
        {
            int value = index % arrayLength;
            return (value >= 0) ? value : value + arrayLength;
        }
    }
}

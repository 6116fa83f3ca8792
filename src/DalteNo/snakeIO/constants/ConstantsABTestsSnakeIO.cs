/*
 * Collects A/B test identifiers as string constants, each equal to its own name, so callers
 * compare test keys without repeating literals.
 */
namespace Assets.com.DalteNo.snakeIO.constants
{
    public class ConstantsABTestsSnakeIO
    {
        public const string RemoveNewGrounds = "RemoveNewGrounds";
        public const string RemoveNewEnergy = "RemoveNewEnergy";
        public const string OldGUI = "OldGUI";
        public const string EasierV1 = "EasierV1";
        public const string OnlyHeadMoves = "OnlyHeadMoves";
        public const string RemoveNewAISkins = "RemoveNewAISkins";
        public const string FastTurn = "FastTurn";
        public const string V3ArrowsGUI = "V3ArrowsGUI";


    }
}

/*
 * Holds one identifier string whose value repeats its constant name.
 */
namespace Assets.com.DalteNo.snakeIO.constants
{
    public class ConstantsUsedToIDs
    {
        public const string UsedToManager_MultipleEnergySkins = "UsedToManager_MultipleEnergySkins";
    }
}

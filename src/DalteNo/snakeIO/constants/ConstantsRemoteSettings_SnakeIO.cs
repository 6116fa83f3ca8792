/*
 * Holds one remote-settings key constant whose value matches its name.
 */
namespace Assets.com.DalteNo.snakeIO.constants
{
    public class ConstantsRemoteSettings_SnakeIO
    {
        public const string AddRigidbody = "AddRigidbody";
    }
}

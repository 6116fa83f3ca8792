/*
 * Holds fixed English texts for top-of-screen notifications when an ad-backed longer start or
 * second chance succeeds or is cancelled.
 */
namespace Assets.com.DalteNo.snakeIO.constants
{
    public class StringsSnakeIO
    {
        public const string STARTED_LONGER_TOP_NOTIFICATION = "Extra 10% Start ! ";
        public const string STARTED_LONGER_TOP_NOTIFICATION_CANCELLED = "Ad was cancelled ";
        public const string SECOND_CHANCE_TOP_NOTIFICATION = "You got a second chance !";
        public const string SECOND_CHANCE_TOP_NOTIFICATION_CANCELLED = "Ad was cancelled";
    }
}

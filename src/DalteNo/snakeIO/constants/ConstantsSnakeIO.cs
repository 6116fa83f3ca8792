/*
 * Gathers string keys for the snake game: a shop achievement progress ID and Unity Remote Settings
 * keys for the title and AI tuning. UnityRemoteSettings_GameTitleKey and UnityRemoteSettings_Title
 * both hold "Title", so they read the same setting.
 */
namespace Assets.com.DalteNo.snakeIO.constants
{
    public class ConstantsSnakeIO
    {
        public const string ShopAchievementProgressID = "Points_Achievement";
        public const string UnityRemoteSettings_GameTitleKey = "Title";
        public const string UnityRemoteSettings_AIDimensionKey = "AIDimension";
        public const string UnityRemoteSettings_AIMessageKey = "AIMessage";
        public const string UnityRemoteSettings_AIMaxSpeed = "AIMaxSpeed";
        public const string UnityRemoteSettings_AIDefaultTurnSpeed = "AIDefaultTurnSpeed";
        public const string UnityRemoteSettings_AIEscapeTurnSpeed = "AIEscapeTurnSpeed";
        public const string UnityRemoteSettings_Title = "Title";
    }
}

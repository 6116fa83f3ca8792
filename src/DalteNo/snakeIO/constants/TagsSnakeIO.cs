/*
 * Lists Unity tag names as constants so scripts can match GameObject tags, such as snake heads,
 * body parts and head colliders, without raw strings.
 */
namespace Assets.com.DalteNo.snakeIO.constants
{
    public class TagsSnakeIO
    {
        public const string ManagersRefs = "ManagersRefs";
        public const string SnakeHeadPiece = "SnakeHeadPiece";
        public const string SnakeBodyPart = "SnakeBodyPart";
        public const string HeadFrontCollider = "HeadFrontCollider";
        public const string HeadBackCollider = "HeadBackCollider";
        public const string HeadEnergyTrigger = "HeadEnergyTrigger";
        public const string Player = "Player";
        public const string Joystick = "Joystick";
        public const string GroundSkinsManager = "GroundSkinsManager";
        public const string Water = "Water";
        public const string KillScoreUPGUI = "KillScoreUPGUI";
        public const string TutorialCanvas_GO = "TutorialCanvas_GO";
        public const string MainCamera = "MainCamera";
        public const string Noneeeeeeeeeeeeeeeeeeeee = "Noneeeeeeeeeeeeeeeeeeeee";
        /// <summary>
        /// Its value is "EditorManager", not the constant's own name, so tag checks must use this
        /// constant's value.
        /// </summary>
        public const string EditorManager_Editorrrrrrrrrrrr = "EditorManager";
    }
}

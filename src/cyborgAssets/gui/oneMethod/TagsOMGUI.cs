namespace Assets.com.cyborgAssets.gui.oneMethod
{
    /// <summary>
    /// All the tags that we need to categorise the game objects as
    /// </summary>
    public class TagsOMGUI
    {
        /// <summary>
        /// The constant's value must match the tag name set in the editor.
        /// </summary>
        public const string OMGUI_SnakeIO_MainMenu = "OMGUI_SnakeIO_MainMenu";
    }
}

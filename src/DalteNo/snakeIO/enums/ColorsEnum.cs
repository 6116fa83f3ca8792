namespace Assets.com.DalteNo.snakeIO.enums
{
    /// <summary>
    /// Colour groups of snake skins and grounds; a skin and a ground of the same group would hide
    /// the snake. None (0) never clashes.
    /// </summary>
    public enum ColorsEnum
    {
        None = 0,
        Red,
        Orange,
        Yellow,
        Green,
        Blue,
        Purple,
        White,
        Black
    }
}

namespace Assets.com.DalteNo.snakeIO.snake
{
    /// <summary>
    /// lerpBodyParts: each part eases toward the one ahead. onlyHeadMoves: the head moves and the
    /// tail is moved up to the neck (SnakeModule_MoveHeadOnly).
    /// </summary>
    public enum SnakeMovementEnum
    {
        lerpBodyParts,
        onlyHeadMoves
    }
}

namespace Assets.com.DalteNo.snakeIO.snake
{
    /// <summary>
    /// How SnakeModule moves the lerped parts: through the transform, by writing the rigidbody's
    /// position, or through Rigidbody.MovePosition.
    /// </summary>
    public enum LerpBodyPartsMethod
    {
        transform,
        rigidbodyPosition,
        rigidbodyMovePosition
    }
}

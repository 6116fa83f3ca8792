namespace Assets.com.DalteNo.snakeIO.groundSkins
{
    /// <summary>
    /// How a GroundSkin is shown: its own game object, or the shared ground with a colour, a
    /// texture, or both.
    /// </summary>
    public enum GroundTypesEnum
    {
        GameObject,
        ColrShader,
        textureUnlit,
        ColrShaderWithTexture
    }
}

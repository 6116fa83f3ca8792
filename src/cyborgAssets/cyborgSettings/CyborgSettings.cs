namespace Assets.com.cyborgAssets.cyborgSettings
{
    /// <summary>
    /// Player settings shared by the library's parts.
    /// </summary>
    public static class CyborgSettings
    {
        public static bool isVibrationOn = true;
    }
}

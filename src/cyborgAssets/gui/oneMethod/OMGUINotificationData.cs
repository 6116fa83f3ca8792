using System;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    /// <summary>
    /// What a button's notification badge saves: whether to show it, and the item that raised it.
    /// </summary>
    [Serializable]
    public struct OMGUINotificationData
    {
        public bool showNotification;
        public string sourceItemID;
    }
}

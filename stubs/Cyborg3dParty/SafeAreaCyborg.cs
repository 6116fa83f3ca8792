// Replacement for the author's safe-area helper asset (Assets.com.cyborg3dParty.safeAreaHelper): fits its
// RectTransform's anchors to Screen.safeArea, so the UI inside keeps clear of a notch.
using UnityEngine;

namespace Assets.com.cyborg3dParty.safeAreaHelper
{
    [RequireComponent(typeof(RectTransform))]
    public class SafeAreaCyborg : MonoBehaviour
    {
        void Awake()
        {
            Refresh();
        }

        public void Refresh()
        {
            var rt = (RectTransform)transform;
            Rect area = Screen.safeArea;
            rt.anchorMin = new Vector2(area.xMin / Screen.width, area.yMin / Screen.height);
            rt.anchorMax = new Vector2(area.xMax / Screen.width, area.yMax / Screen.height);
            rt.offsetMin = Vector2.zero;
            rt.offsetMax = Vector2.zero;
        }
    }
}

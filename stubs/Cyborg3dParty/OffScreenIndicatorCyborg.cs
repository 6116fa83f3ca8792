// Replacement for the author's off-screen indicator asset (Assets.com.cyborg3dParty.offscreenIndicator):
// an indicator object on the overlay canvas that follows a target's screen point, held inside the
// screen's edges, tinted with the target snake's colour and its crown colour.
using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.cyborg3dParty.offscreenIndicator
{
    public class OffScreenIndicatorCyborg : MonoBehaviour
    {
        public static OffScreenIndicatorCyborg instance;

        public Color crownColorGold = new Color(1f, 0.84f, 0f);
        public Color crownColorSilver = new Color(0.75f, 0.75f, 0.75f);
        public GameObject indicator;
        public Image arrowImage;
        public Image crownImage;
        public float edgeMargin = 60f;

        public Transform target;
        public Color snakeColor;
        public Color crownColor;

        void Awake()
        {
            instance = this;
        }

        public void SetTarget(Transform target, Color snakeColor, Color crownColor)
        {
            this.target = target;
            this.snakeColor = snakeColor;
            this.crownColor = crownColor;
            if (arrowImage != null) arrowImage.color = snakeColor;
            if (crownImage != null) crownImage.color = crownColor;
        }

        public void ShowIfHidden()
        {
            if (!indicator.activeSelf) indicator.SetActive(true);
        }

        public void HideIfShow()
        {
            if (indicator.activeSelf) indicator.SetActive(false);
        }

        public void Hide()
        {
            indicator.SetActive(false);
        }

        void LateUpdate()
        {
            Camera cam = Camera.main;
            if (target == null || cam == null || !indicator.activeSelf) return;
            Vector3 p = cam.WorldToScreenPoint(target.position);
            if (p.z < 0f)
            {
                // Behind the camera the projection is mirrored: turn it back toward the target's side.
                p.x = Screen.width - p.x;
                p.y = 0f;
            }
            p.x = Mathf.Clamp(p.x, edgeMargin, Screen.width - edgeMargin);
            p.y = Mathf.Clamp(p.y, edgeMargin, Screen.height - edgeMargin);
            indicator.transform.position = new Vector3(p.x, p.y, 0f);
        }
    }
}

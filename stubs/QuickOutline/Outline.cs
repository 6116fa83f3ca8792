// Replacement for the Quick Outline asset (outlineAssetNamespaceMine.Outline): a plain holder of the outline's
// mode, colour and width; drawing it is the renderer's.
using UnityEngine;

namespace outlineAssetNamespaceMine
{
    public class Outline : MonoBehaviour
    {
        public enum Mode { OutlineVisible }

        [SerializeField] Mode outlineMode;
        [SerializeField] Color outlineColor = Color.white;
        [SerializeField] float outlineWidth = 2f;

        public Mode OutlineMode { get { return outlineMode; } set { outlineMode = value; } }
        public Color OutlineColor { get { return outlineColor; } set { outlineColor = value; } }
        public float OutlineWidth { get { return outlineWidth; } set { outlineWidth = value; } }
    }
}

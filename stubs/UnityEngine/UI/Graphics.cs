// Stand-in for the Unity engine (UnityEngine.UI.Graphic, Text, Image): the values the scripts set on
// labels and images; nothing is drawn.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Filled }

        public Sprite sprite;
        public Type type = Type.Simple;
        float fillAmountMine = 1f;

        public float fillAmount { get { return fillAmountMine; } set { fillAmountMine = Mathf.Clamp01(value); } }
    }
}

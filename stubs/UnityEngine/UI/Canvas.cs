// Stand-in for the Unity engine (UnityEngine.Canvas): marks the root of a screen's UI; nothing is drawn,
// the start prints what each active canvas holds.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
    }
}

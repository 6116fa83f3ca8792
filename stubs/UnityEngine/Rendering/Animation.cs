// Stand-in for the Unity engine (UnityEngine.Animator, AnimationClip): held by reference; the code only
// switches the animator on and off.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }

    public class AnimationClip : Object
    {
    }
}

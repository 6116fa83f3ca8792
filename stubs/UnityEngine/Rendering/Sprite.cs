// Stand-in for the Unity engine (UnityEngine.Sprite): a blank image asset, held by reference.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}

using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.trailer.voodooCreative
{
    /// <summary>
    /// The publisher's camera dashboard for recording creatives; held by TrailerRefs.
    /// </summary>
    public class VoodooCameraDashboard : MonoBehaviour
    {
    }
}

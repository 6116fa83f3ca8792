using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.DalteNo.snakeIO.trailer.voodooCreative
{
    /// <summary>
    /// The publisher's creative-recording dashboard on screen; the trailer clears its debugger
    /// button's colour to film without it.
    /// </summary>
    public class VoodooCreativeDashboard : MonoBehaviour
    {
        public Image srDebuggerButton;
    }
}

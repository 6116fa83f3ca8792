// Stand-in for the publisher SDK's no-ads button (Voodoo.Sauce.Components.NoAdsButton): the purchase is a
// service that is not here, so a press never completes it and the button stays as the scene shows it.
using UnityEngine;

namespace Voodoo.Sauce.Components
{
    public class NoAdsButton : MonoBehaviour
    {
        public void Start() { }
    }
}

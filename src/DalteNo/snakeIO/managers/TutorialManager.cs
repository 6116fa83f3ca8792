using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    /// <summary>
    /// Holder of the tutorial's place among the managers; the tutorial canvas is shown by
    /// MainMenuGUISnakeIO and hidden by DoSomethingAtTapX.
    /// </summary>
    public class TutorialManager : MonoBehaviour
    {
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.trailer
{
    /// <summary>
    /// One scripted trailer scene: a TimelineSnakeSO_SnakerIO for each timeline snake, in the
    /// snakes' aiOrder.
    /// </summary>
    public class TimelineSO_SnakeIO : ScriptableObject
    {
        public List<TimelineSnakeSO_SnakerIO> list;
    }
}

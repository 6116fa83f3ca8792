using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.trailer.profiling
{
    /// <summary>
    /// Place of the movement profiler among the trailer's references; held by TrailerRefs.
    /// </summary>
    public class MovementProfiler_SnakerIO : MonoBehaviour
    {
    }
}

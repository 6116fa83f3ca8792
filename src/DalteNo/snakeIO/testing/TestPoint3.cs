/*
 * Publishes itself as a static instance in Awake; if several exist, the last one to wake is the
 * one stored.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.testing
{
    public class TestPoint3 : MonoBehaviour
    {
        public static TestPoint3 instance;
        public bool isSimpleSingleton = true;

        private void Awake()
        {
            instance = this;
        }
    }
}

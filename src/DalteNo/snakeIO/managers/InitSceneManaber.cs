/*
 * Loads the scene at build index targetIndex on Start and sets a 60 frames-per-second target right
 * after starting the load.
 */
using Assets.com.cyborgAssets.sceneManagement;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class InitSceneManaber : MonoBehaviour
    {
        public int targetIndex = 1;

        void Start()
        {
            Debug.Log("InitSceneManaber_Start============");

            SceneManagerCyborg.LoadScene(targetIndex);
            Application.targetFrameRate = 60;
        }
    }
}

// Scene 0 of the build: the init scene.
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;

namespace Game.Run
{
    public static class InitScene
    {
        public static void Build()
        {
            var go = new GameObject("InitSceneManager");
            go.AddComponent<InitSceneManaber>().targetIndex = 1;
        }
    }
}

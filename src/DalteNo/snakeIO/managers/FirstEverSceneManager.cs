using Assets.com.cyborgAssets.abTesting;
using Assets.com.cyborgAssets.managers;
using Assets.com.cyborgAssets.properties;
using Assets.com.cyborgAssets.sceneManagement;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class FirstEverSceneManager : MonoBehaviour
    {

    }
}

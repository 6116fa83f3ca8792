using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.cyborgAssets.ioGames.nameGenerators.nameFromList
{
    /// <summary>
    /// Hands out names from the list at random with no repeat until every name was given; then the
    /// whole list is drawn from again.
    /// </summary>
    public class NameFromListGeneratorCyborg : MonoBehaviour
    {
        public List<string> names;

        [Header("Public for debug")]
        public List<string> temporaryList;

        public string GetRandomUniqueString()
        {
            if (temporaryList.Count <= 0)
            {
                temporaryList.AddRange(names);
            }
            int rnd = Random.Range(0, temporaryList.Count);
            string nextName = temporaryList[rnd];
            temporaryList.RemoveAt(rnd);
            return nextName;
        }
    }
}

using System;
using System.Collections.Generic;
using BayatGames.SaveGameFree;
using UnityEngine;

namespace Assets.com.cyborgAssets.dataTypes.arrays
{
    /// <summary>
    /// A list of strings walked one item at a time. The index is saved under uniqueSaveID, so the
    /// next run goes on from where this one stopped; past the last item it wraps to the first.
    /// </summary>
    [Serializable]
    public class SavedListString
    {
        public string uniqueSaveID = "SavedListString";
        public List<string> list;

        [Header("Public for debug")]
        public int currentIndex;

        [NonSerialized]
        private bool isLoaded;

        public string GetCurrentItem()
        {
            LoadIndexOnce();
            return list[currentIndex];
        }

        public string GetNextItem()
        {
            LoadIndexOnce();
            currentIndex = (currentIndex + 1) % list.Count;
            SaveGame.Save<int>(uniqueSaveID, currentIndex);
            return list[currentIndex];
        }

        private void LoadIndexOnce()
        {
            if (isLoaded)
                return;
            isLoaded = true;

            // A saved index past the end (the list got shorter) starts over from the first item.
            currentIndex = SaveGame.Load<int>(uniqueSaveID, 0);
            if (currentIndex >= list.Count)
            {
                currentIndex = 0;
            }
        }
    }
}

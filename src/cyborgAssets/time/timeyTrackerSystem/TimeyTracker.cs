using BayatGames.SaveGameFree;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


namespace Assets.com.cyborgAssets.time.timeyTrackerSystem
{
    /// <summary>
    /// Persists tracked times under one save key; the list is what gets saved, the dictionary is a
    /// lookup rebuilt from it.
    /// </summary>
    public class TimeyTracker : ScriptableObject
    {
        public static TimeyTracker instance;

        public string timeyTrackerUniqueID = "TimeyTrackerUniqueID";
        public List<TrackedTimeObject> trackedTimeObjectsList;//its a shortcut that translates to a dictionary

        public Dictionary<string, TrackedTimeObject> trackedTimeObjectsDict;//to make the access of items faster, and after each edit of list recreate this

        public bool autoLoad = true;

        public float updateIntervalSeconds = 10f;
        private Timer timerRef;

        void OnEnable()
        {
           
            // The last enabled asset becomes the static instance.
            instance = this;
            
            if (autoLoad)
            {
                LoadAllDataAndUpdateDict();
            }

            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene _scene, LoadSceneMode _mode)
        {
            // A new repeating timer is registered only when none exists or the current one is
            // paused.
            if((timerRef != null && timerRef.isPaused) || (timerRef == null))
            {
                Timer.Cancel(timerRef);//easier to always cancel it than to check for null and check for paused

                // Kept in timerRef, so a later scene load doesn't add a second repeating timer.
                timerRef = Timer.Register(updateIntervalSeconds, OnUpdateAccumilatedTime, null, true, true, null);
            }
        }

        /// <summary>
        /// Unknown IDs are never an error: a new entry starting now is created and added, but not
        /// saved.
        /// </summary>
        public TrackedTimeObject GetTrackedTimeObject(string uniqueID)
        {
            if (trackedTimeObjectsDict.ContainsKey(uniqueID))
            {
                return trackedTimeObjectsDict[uniqueID];
            }
            else
            {
                TrackedTimeObject ttoNew = new TrackedTimeObject();
                ttoNew.uniqueID = uniqueID;
                ttoNew.startTime = UnifiedDateTime.Now();

                TrackTimeObject(ttoNew);

                return ttoNew;
            }
        }

        private void TrackTimeObject(TrackedTimeObject target)
        {
            trackedTimeObjectsList.Add(target);
            // The list and dictionary must be edited together; Add throws on a duplicate ID.
            trackedTimeObjectsDict.Add(target.uniqueID, target);
        }

        #region CountingDownHasTimePassed

        /// <summary>
        /// If you wish to start counting down from a specific place like 7 days from today, or if you need the option to reset the countdown. 
        /// You will have to call this each time you want to start countdown
        /// </summary>
        /// <param name="uniqueID"></param>
        public void SetStartTimeNoSave(string uniqueID)
        {
            SetStartTimeNoSave(uniqueID, UnifiedDateTime.Now());
        }

        public void SetStartTimeNoSave(string uniqueID, DateTime startTime)
        {
            TrackedTimeObject tto = GetTrackedTimeObject(uniqueID);
            tto.startTime = startTime;

            //after this call has time passed to check if the time has assed
        }


        /// <summary>
        /// Call this to check if counting down has ended, after setting the start time (by calling SetStartTime in some internal method. Use it if you need the option to reset the countdown 
        /// You don't need to call this each time to start counting down
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <param name="durationInSeconds"></param>
        /// <returns></returns>
        public bool HasTimePassed(string uniqueID, float durationInSeconds)
        {
            TrackedTimeObject tto = GetTrackedTimeObject(uniqueID);

            // Example: start 12:00:00 with 90 seconds gives an end of 12:01:30.
            DateTime timeEnd = tto.startTime.AddSeconds(durationInSeconds);

            TimeSpan remainingTime = (timeEnd - UnifiedDateTime.Now());

            // Reaching exactly zero remaining counts as passed.
            if (remainingTime.TotalSeconds > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region AccumulatedHasTimePassed

        private void OnUpdateAccumilatedTime()
        {
            // Every tracked object gains the full interval per tick, whether or not it is being
            // watched.
            for (int i = trackedTimeObjectsList.Count - 1; i >= 0; i--)
            {
                trackedTimeObjectsList[i].accumulatedTimeSeconds += updateIntervalSeconds;
            }
        }

        /// <summary>
        /// Resets the accumilated time to 0, or to a defined value. Required first call before testing accumilated time passage
        /// </summary>
        /// <param name="uniqueID"></param>
        public void SetAccumilatedTimeNoSave(string uniqueID, float accumilatedTimeSeconds)
        {
            TrackedTimeObject tto = GetTrackedTimeObject(uniqueID);
            tto.accumulatedTimeSeconds = accumilatedTimeSeconds;
        }


        public bool HasAccumilatedTimePassed(string uniqueID, float durationInSeconds)
        {
            TrackedTimeObject tto = GetTrackedTimeObject(uniqueID);

            // Strictly greater: accumulated 10 with duration 10 is not yet passed.
            if(tto.accumulatedTimeSeconds > durationInSeconds)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        #region SaveLoadUtils


        [EditorButtonAttributeScriptableObject]
        void LoadAllDataAndUpdateDict()
        {
            Debug.Log("loading all timey data...");
            // Starting with an empty list means a missing or null save still yields a usable
            // tracker.
            trackedTimeObjectsList = new List<TrackedTimeObject>();

            if (SaveGame.Exists(timeyTrackerUniqueID))
            {
                trackedTimeObjectsList = SaveGame.Load<List<TrackedTimeObject>>(timeyTrackerUniqueID, new List<TrackedTimeObject>());
            }

            if (trackedTimeObjectsList == null)
                trackedTimeObjectsList = new List<TrackedTimeObject>();


            trackedTimeObjectsDict = new Dictionary<string, TrackedTimeObject>();//initilize the dictionary
            for(int i = 0; i < trackedTimeObjectsList.Count; i++)
            {
                TrackedTimeObject tto = trackedTimeObjectsList[i];
                // Throws if the saved list holds two entries with the same ID.
                trackedTimeObjectsDict.Add(tto.uniqueID, tto);
            }
        }

        [EditorButtonAttributeScriptableObject]
        public void SaveAllData()
        {
            // Nothing saves automatically; callers of the NoSave setters must call this to keep
            // changes.
            SaveGame.Save<List<TrackedTimeObject>>(timeyTrackerUniqueID, trackedTimeObjectsList);
        }

        #endregion


        #region
        //tests
    

        [EditorButtonAttributeScriptableObject]
        void TestHasTimePassed()
        {
            if(HasTimePassed("test", 10))
            {
                Debug.Log("time has passed");
            } else
            {
                Debug.Log("DIDN pass");
            }
        }

        [EditorButtonAttributeScriptableObject]
        void TestSetTestTimerToNow()
        {
            var tto = GetTrackedTimeObject("test");

            tto.startTime = UnifiedDateTime.Now();
        }

        [EditorButtonAttributeScriptableObject]
        void TestHasTimePassedAccumilated()
        {
            if (HasAccumilatedTimePassed("test", 10))
            {
                Debug.Log("accumilated has passed");
            }
            else
            {
                Debug.Log("DIDN pass");
            }
        }

        [EditorButtonAttributeScriptableObject]
        void TestSetTestAccumilatedTo5()
        {
            var tto = GetTrackedTimeObject("test");

            tto.accumulatedTimeSeconds = 5;
        }
        #endregion
    }
}

/*
 * Tracks a static combo value for paddle hits. A GetPointsToAdd call raises it by one when the
 * ball lands within perfectDistance of the paddle edge, resets it to 1 otherwise, clamps it to
 * maxPerfectScore, raises OnPlayerScoredPoints with it and returns it. Because the value is
 * static, it carries across instances and scenes until ResetPointsToAdd is called.
 */
using System;
using Assets.com.cyborgAssets.vfx;
using UnityEngine;

namespace Assets.com.DalteNo.moveItRight.player
{
    public class PerfectScoreModule : MonoBehaviour
    {

        public static event Action<int> OnPlayerScoredPoints;
        public static void LaunchOnPlayerScoredPoints()
        {
            if (OnPlayerScoredPoints != null)
                OnPlayerScoredPoints(pointsToAdd);
        }

        static int pointsToAdd = 1;
        public static int maxPerfectScore = 10;


        public static int GetPointsToAddTopRight(Vector3 ballBottomCenter, Vector3 paddleTopRight, float perfectDistance)
        {
            // A ball past the right edge gives a negative gap, and a negative gap also counts as
            // perfect.
            float distance = paddleTopRight.x - ballBottomCenter.x;
            if (distance < perfectDistance)
            {
                pointsToAdd++;


            }
            else
            {
                ResetPointsToAdd();
            }

            HandlePointsToAdd();
            return pointsToAdd;
        }

        public static int GetPointsToAddTopLeft(Vector3 ballBottomCenter, Vector3 paddleTopLeft, float perfectDistance)
        {
            float distance = ballBottomCenter.x - paddleTopLeft.x;
            if (distance < perfectDistance)
            {
                pointsToAdd++;


            }
            else
            {
                ResetPointsToAdd();
            }

            HandlePointsToAdd();
            return pointsToAdd;
        }

        static void HandlePointsToAdd()
        {
            // Starting from 1, the ninth perfect hit in a row reaches 10; later perfect hits would
            // go higher and are clamped back to 10.
            if (pointsToAdd > maxPerfectScore)
                pointsToAdd = maxPerfectScore;
            LaunchOnPlayerScoredPoints();
        }

        public static void ResetPointsToAdd()
        {
            pointsToAdd = 1;
        }

    }
}

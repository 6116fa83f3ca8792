/*
 * Returns the local current time; the time tracker reads the clock only through this method.
 */
using System;
using UnityEngine;

namespace Assets.com.cyborgAssets.time
{
    public class UnifiedDateTime
    {
        public static DateTime Now()
        {
            DateTime dt;
            dt = DateTime.Now;

            return dt;
        }
    }

}

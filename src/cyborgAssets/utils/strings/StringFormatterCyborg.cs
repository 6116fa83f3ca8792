/*
 * Static helpers that format numbers for display: large values shortened with K, M, B or T
 * suffixes, seconds as MM:SS, and fractions as percentages. The instance field and editor button
 * only drive a test log.
 */
using System;
using UnityEngine;

namespace Assets.com.cyborgAssets.utils.strings
{
    public class StringFormatterCyborg : MonoBehaviour
    {
        public double testDouble;

        // Example static method designed to format the input value a string.
        public static string GetKMBTString(double target)
        {
            double value = target; //Your value here.
            string output = string.Empty; //The resulting string.

            //Analyze the value's order of magitude.
            if (value < 10000)
            {
                // Below 10000 the full number prints with group commas, rounded to a whole number,
                // so 1234.6 becomes 1,235. Negative values also land in this branch.
                output = value.ToString("#,#", System.Globalization.CultureInfo.InvariantCulture);
                return output; //No changes needed.
            }
            else if (value < 1000000)
            {
                // Each comma right before the decimal point divides by 1000, so 123456 prints as
                // 123.456K. Up to four decimals are kept, and trailing zeros are dropped.
                output = value.ToString("#,##0,.####K", System.Globalization.CultureInfo.InvariantCulture);
                return output; //End of thousands.
            }
            else if (value < 1000000000)
            {
                // The two commas divide by a million, so 2500000 prints as 2.5M.
                output = value.ToString("#,##0,,.####M", System.Globalization.CultureInfo.InvariantCulture);
                return output; //End of millions.
            }
            else if (value < 1000000000000)
            {
                output = value.ToString("#,##0,,,.####B", System.Globalization.CultureInfo.InvariantCulture);
                return output; //End of billions.
            }
            else
            {
                // Four commas divide by a trillion. Larger values just grow more digits: 5e15
                // prints as 5,000T.
                output = value.ToString("#,##0,,,,.####T", System.Globalization.CultureInfo.InvariantCulture);
                return output; //End of trillions.
            }

        }


        public static string Get_MM_SS_Time(float timeInSeconds)
        {
            // Minutes is only the minutes part within the hour, so 3725 seconds (1 h 2 min 5 s)
            // shows 02:05 and the hour is dropped.
            System.TimeSpan t = TimeSpan.FromSeconds(timeInSeconds);

            string formattedTime = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);

            return formattedTime;
        }

        public static string GetPercentage_DD_FF(float percentage)
        {
            // P2 multiplies by 100 and keeps two decimals, so 0.1234 shows as 12.34 in the current
            // culture's percent format.
            string output = string.Format("{0:P2}", percentage);

            return output;
        }

        #region tests

        [EditorButton]
        void TestString()
        {
            Debug.Log(GetKMBTString(testDouble));
        }
        #endregion
    }
}

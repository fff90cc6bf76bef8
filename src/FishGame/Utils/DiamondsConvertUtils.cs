/*
 * ToRMB divides a diamond count by 10,000 and truncates the result through decimal, keeping 2
 * places above 100 diamonds and 3 otherwise. For example, 12345 becomes 1.2345 and then 1.23, and
 * 55 becomes 0.0055 and then 0.005.
 */
using System;
using UnityEngine;

namespace FishGame.Utils
{
    public class DiamondsConvertUtils : MonoBehaviour
    {
        public static string ToRMB(int value)
        {
            if (value > 100)
            {
                return FormatDouble2(value * 1.0 / 10000).ToString();
            }

            return FormatDouble3(value * 1.0 / 10000).ToString();
        }

        public static double FormatDouble2(double data)
        {
            return (double) (Math.Truncate((decimal) data * 100) / 100);
        }

        public static double FormatDouble3(double data)
        {
            return (double) (Math.Truncate((decimal) data * 1000) / 1000);
        }
    }
}

/*
 * Static display helpers: one abbreviates large doubles with a unit suffix, one shortens names by
 * a weighted character count, one formats whole diamond counts as hundredths, one truncates floats
 * to two decimals, and one coroutine briefly disables a button. The methods share no state, so
 * each can be called on its own, but AvoidQuickClick only runs its pause when started with
 * StartCoroutine.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CoinsConvertUtils : MonoBehaviour
{
    /// <summary>
    /// 数值化 单位数
    /// </summary>
    public static string TransUnit(double value)
    {
        // The thresholds are tested from largest to smallest, each step a factor of 1000, so the
        // first match picks the biggest unit; for example 1234567 passes 1e+6, becomes 1.234567
        // and prints as "1.23M".
        try
        {
            if (value >= 1e45)
            {
                var newvalue = value / 1e+45;
                return newvalue.ToString("0.00") + "Qt";
            }
            else
            if (value >= 1e42)
            {
                var newvalue = value / 1e+42;
                return newvalue.ToString("0.00") + "T";
            }
            else
            if (value >= 1e39)
            {
                var newvalue = value / 1e+39;
                return newvalue.ToString("0.00") + "D";
            }
            else if (value >= 1e+36)
            {
                var newvalue = value / 1e+36;
                return newvalue.ToString("0.00") + "U";
            }
            else if (value >= 1e+33)
            {
                var newvalue = value / 1e+33;
                return newvalue.ToString("0.00") + "d";
            }
            else if (value >= 1e+30)
            {
                var newvalue = value / 1e+30;
                return newvalue.ToString("0.00") + "n";
            }
            else if (value >= 1e+27)
            {
                var newvalue = value / 1e+27;
                return newvalue.ToString("0.00") + "o";
            }
            else if (value >= 1e+24)
            {
                var newvalue = value / 1e+24;
                return newvalue.ToString("0.00") + "S";
            }
            else if (value >= 1e+21)
            {
                var newvalue = value / 1e+21;
                return newvalue.ToString("0.00") + "s";
            }
            else if (value >= 1.0e+18)
            {
                var newvalue = value / 1e+18;
                return newvalue.ToString("0.00") + "Q";
            }
            else if (value >= 1e+15)
            {
                var newvalue = value / 1e+15;
                return newvalue.ToString("0.00") + "q";
            }
            else if (value >= 1e+12)
            {
                var newvalue = value / 1e+12;
                return newvalue.ToString("0.00") + "t";
            }
            else if (value >= 1e+9)
            {
                var newvalue = value / 1e+9;
                return newvalue.ToString("0.00") + "B";
            }
            else if (value >= 1e+6)
            {
                var newvalue = value / 1e+6;
                return newvalue.ToString("0.00") + "M";
            }
            else if (value >= 1e+3)
            {
                var newvalue = value / 1e+3;
                return newvalue.ToString("0.00") + "K";
            }
            // Values below 1000, including every negative value, are printed with at most two
            // decimals and no trailing zeros: 12.5 gives "12.5" and 7 gives "7".
            return value.ToString("0.##");
        }
        catch (Exception)
        {
            // The fallback prints the raw value with default formatting and no unit.
            return value.ToString();
        }
    }
    public static double DoubleFloor(double d)
    {
        return Math.Floor(d);
    }

    /// <summary>
    /// 添加省略号
    /// </summary>
    public static string AddEllipsis(string name)
    {
        // Null and empty input both return null, not an empty string.
        if (string.IsNullOrEmpty(name))
            return null;
        bool mark = false;
        string targetName = "";
        int byteLength = 0;
        for (int i = 0, iMax = name.Length; i < iMax; i++)
        {
            targetName += name[i];
            // Characters at or above 0x7F count as two units and all others as one, so wide
            // characters use up the limit twice as fast.
            if (name[i] >= 0x007F)
                byteLength += 2;
            else
                byteLength += 1;
            // The loop stops only when the count reaches 10 and more characters remain, and the
            // character that reached 10 is kept; "abcdefghijk" becomes "abcdefghij.....", while a
            // ten-letter ASCII name is returned whole because its tenth letter is the last.
            if (byteLength >= 10 && i != iMax - 1)
            {
                mark = true;
                break;
            }
        }
        if (!mark)
            return targetName;
        return targetName + ".....";
    }

    /// <summary>
    /// The input is treated as hundredths: 300 gives "3" with no decimals, and 250 gives "2.50".
    /// </summary>
    public static string ConvertDiamonds(int diamond)
    {
        if (diamond % 100 == 0)
            return (diamond / 100).ToString();
        else
            return (diamond * 1.0 / 100.0).ToString("0.00");
    }

    public static IEnumerator AvoidQuickClick(Button btn)
    {
        // Only the Button component is disabled, not its GameObject, so the button stays visible
        // but ignores clicks for 0.5 seconds of scaled time.
        btn.enabled = false;
        yield return new WaitForSeconds(0.5f);
        btn.enabled = true;
    }

    public static float TransNum(float earn)
    {
        // The cast truncates toward zero: 3.459 becomes 345.9, then 345, then 3.45; -1.239 becomes
        // -1.23.
        return (int)(earn * 100f) / 100f;
    }
}

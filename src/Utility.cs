/*
 * Static helpers that turn raw numbers and names into display text and briefly lock buttons; none
 * of them touch instance state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class Utility : MonoBehaviour
{
    /// <summary>
    /// Shows values from 1,000,000 up in the next smaller unit so at least four digits remain,
    /// inserting one comma before the last three when the shown number exceeds 1000. For
    /// 12,345,678, 12,345,678 / 1000 = 12345 and the comma follows the two digits of 12, giving
    /// "12,345K"; exactly 1,000,500 gives "1000K". Negative values fall through to plain ToString.
    /// </summary>
    public static string TransUnit(long value)
    {
        //万亿
        if (value >= 1000000000000000)
        {
            if (value / 1000000000000 > 1000)
            {
                return (value / 1000000000000).ToString().Insert((value / 1000000000000000).ToString().Length, ",") + "T";
            }
            else
            {
                return value / 1000000000000 + "T";

            }
        }
        //十亿
        else if (value >= 1000000000000)
        {
            if (value / 1000000000 > 1000)
            {
                return (value / 1000000000).ToString().Insert((value / 1000000000000).ToString().Length, ",") + "B";
            }
            else
            {
                return value / 1000000000 + "B";

            }
        }
        //百万
        else if (value >= 1000000000)
        {
            if (value / 1000000 > 1000)
            {
                return (value / 1000000).ToString().Insert((value / 1000000000).ToString().Length, ",") + "M";
            }
            else
            {
                return value / 1000000 + "M";

            }
        }
        //千
        else if (value >= 1000000)
        {
            if (value / 1000 > 1000)
            {
                return (value / 1000).ToString().Insert((value / 1000000).ToString().Length, ",") + "K";
            }
            else
            {
                return value / 1000 + "K";

            }

        }
        else if (value >= 1000)
        {
            //插逗号
            return value.ToString().Insert((value / 1000).ToString().Length, ",");
        }
        else
        {
            return value.ToString();
        }
    }

    /// <summary>
    /// Counts characters at code 127 or above as width 2 and others as 1, keeping each one, and
    /// stops with five dots once width reaches 10 while characters remain; null or empty input
    /// returns null. Eleven ASCII letters give the first ten plus dots; exactly ten come back
    /// whole.
    /// </summary>
    public static string AddEllipsis(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        bool isTooLong = false;
        string s = "";
        int total = 0;
        for (int i = 0, n = name.Length; i < n; i++) {
            s += name[i];
            if (name [i] >= 127)
            {
                total = total + 2;
            }
            else
            {
                total++;
            }
            if (total >= 10 && i != n - 1)
            {
                isTooLong = true;
                break;
            }
        }

        if (!isTooLong)
        {
            return s;
        }
        return s + ".....";
    }


    public static string GradeToFishName(int grade)
    {
        return GameManager.Instance.fishName[grade - 1];
    }

    //金额展示要展示两位小数  数据库存储的数据时放大了100倍的  通过这个转换下展示就可以了
    public static string ConvertDiamonds(int diamond)
    {
        // Amounts are stored times 100: 1500 gives "15", 1234 gives "12.34", 5 gives "0.05".
        if (diamond % 100 == 0)
        {
            return (diamond / 100).ToString();
        }
        else {
            return (diamond * 1.0 / 100).ToString("0.00");
        }
    }

    //防止快速点击
    public static IEnumerator AvoidQuickClick(Button btn)
    {
        // Turning off the Button component stops clicks for 0.5 s; this runs only when started
        // with StartCoroutine.
        btn.enabled = false;
        yield return new WaitForSeconds(0.5f);
        btn.enabled = true;
    }

    //保留两位小数
    public static float TransNum(float earn)
    {
        // Truncates toward zero rather than rounding: 1.239 gives 1.23. Truncated as a decimal, so a
        // float a little below its value (0.29) still gives 0.29.
        return (float)(System.Math.Truncate((decimal)earn * 100) / 100);
    }

}

/*
 * Singleton that spawns popup prefabs as new copies under the scene object named "Canvas" and
 * writes the values each one displays. Only the plain sign popup is given a timed Destroy here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupsManager : SingletonTemplate<PopupsManager>
{
    public GameObject offlineAwardPopups;
    public GameObject signinPopups;
    public GameObject signPopups;
    public GameObject turntablePopups;

    /// <summary>
    /// 显示提示弹窗
    /// </summary>
    /// <param name="str"></param>
    /// <param name="hideTime"></param>
    public void ShowSignPopups(string str, float hideTime = 1f)
    {
        // Canvas is looked up by name on every call, so it must exist and be active, and each call
        // adds another copy rather than reusing one.
        GameObject go = Instantiate(signPopups, GameObject.Find("Canvas").transform);
        go.transform.localPosition = new Vector2(0f, 150f);
        go.transform.Find("Text").GetComponent<Text>().text = str;
        // Destroy is scheduled hideTime seconds ahead, so with the default 1f the toast lasts one
        // second.
        Destroy(go, hideTime);
    }

    /// <summary>
    /// 显示签到弹窗
    /// </summary>
    /// <param name="coin"></param>
    /// <param name="period"></param>
    /// <param name="isRetro"></param>
    public void ShowSigninPopups(int coin, int period, bool isRetro)
    {
        GameObject go = Instantiate(signinPopups, GameObject.Find("Canvas").transform);
        go.transform.Find("Popups").Find("ClaimCoin_txt").GetComponent<Text>().text = coin.ToString();
        // period and isRetro are set right after Instantiate, so the clone's SigninPopups has them
        // from Start on but not yet in its Awake or OnEnable.
        go.GetComponent<SigninPopups>().period = period;
        go.GetComponent<SigninPopups>().isRetro = isRetro;
    }

    /// <summary>
    /// 显示离线奖励弹窗
    /// </summary>
    /// <param name="coin"></param>
    public void ShowOfflineAwardPopups(int coin)
    {
        GameObject go = Instantiate(offlineAwardPopups, GameObject.Find("Canvas").transform);
        go.transform.Find("Popups").Find("Amount_txt").GetComponent<Text>().text = coin.ToString();
    }

    /// <summary>
    /// 显示转盘弹窗
    /// </summary>
    /// <param name="coin"></param>
    public void ShowTurntablePopups(int coin)
    {
        GameObject go = Instantiate(turntablePopups, GameObject.Find("Canvas").transform);
        go.transform.Find("Popups").Find("Amount_txt").GetComponent<Text>().text = coin.ToString();
    }
}

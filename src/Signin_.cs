/*
 * Daily sign-in panel: each time it is enabled it fetches the sign-in state and fills six day
 * slots, creating them on the first fetch and reusing them later. Each slot's buttons depend on
 * its status. While the server reports a waiting time all buttons are inert, and Update counts
 * down per second and refetches at zero. Signing in opens the reward popup directly, while
 * re-signing shows an ad first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Signin_ : MonoBehaviour
{
    /// <summary>
    /// 每天签到数據
    /// </summary>
    private List<StatusListItem> signinItemList = new List<StatusListItem>();

    /// <summary>
    /// Prefab instantiated once per slot under content.
    /// </summary>
    public GameObject signinItem;       //每天签到UI
    public Transform content;           //父物体容器

    /// <summary>
    /// Remaining countdown in whole seconds, taken from the server's timing; Update runs the
    /// countdown only while it is above zero.
    /// </summary>
    private int time;
    /// <summary>
    /// Seconds accumulated since the last decrement of time.
    /// </summary>
    private float timer;

    private void Awake()
    {
        transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
    }

    private void OnEnable()
    {
        UpdateSigninPanel();
    }

    /// <summary>
    /// 更新签到面板
    /// </summary>
    public void UpdateSigninPanel()
    {
        ApiRepository.Instance.SignState(delegate (SigninData data)
        {
            if (data == null) return;

            // Exactly six slots are filled, so statusList must hold at least six entries.
            for (int i = 0; i < 6; i++)
            {
                GameObject go = null;
                // signinItemList grows to six only on the first fill; afterwards slot i is the
                // i-th child of content, which assumes content holds nothing else.
                if (signinItemList.Count == 6)
                {
                    go = content.transform.GetChild(i).gameObject;
                }
                else
                {
                    go = Instantiate(signinItem, content);
                    signinItemList.Add(data.statusList[i]);
                }

                Text time_txt = go.transform.Find("Top_img").Find("Time_txt").GetComponent<Text>();
                Button reSignin_btn = go.transform.Find("ReSignin_btn").GetComponent<Button>();
                Button signin_btn = go.transform.Find("Signin_btn").GetComponent<Button>();
                GameObject reSigninAdGo = reSignin_btn.transform.Find("Go").gameObject;
                GameObject signinAdGo = signin_btn.transform.Find("Go").gameObject;
                GameObject mask_img = go.transform.Find("Mask_img").gameObject;
                Text cutdown_txt = go.transform.Find("Cutdown_txt").GetComponent<Text>();

                time_txt.text = data.statusList[i].time;

                // A positive timing switches every slot to countdown mode; it is divided by 1000,
                // so 90500 becomes 90 seconds, later shown as 01:30.
                if (data.timing > 0)
                {
                    time = data.timing / 1000;

                    // In countdown mode the ad markers are hidden and no listeners are attached,
                    // so visible buttons do nothing when pressed.
                    signinAdGo.SetActive(false);
                    reSigninAdGo.SetActive(false);
                    // Handlers from an earlier refresh are cleared, since the slots are reused.
                    signin_btn.onClick.RemoveAllListeners();
                    reSignin_btn.onClick.RemoveAllListeners();

                    // Status 1 shows the sign-in button, 3 the re-sign button, 2 the mask, and 4
                    // none of them; any other value leaves the buttons and mask as they were.
                    if (data.statusList[i].status == 1)
                    {
                        signin_btn.gameObject.SetActive(true);
                        reSignin_btn.gameObject.SetActive(false);
                        cutdown_txt.gameObject.SetActive(true);
                        mask_img.SetActive(false);
                    }
                    else if (data.statusList[i].status == 3)
                    {
                        signin_btn.gameObject.SetActive(false);
                        reSignin_btn.gameObject.SetActive(true);
                        cutdown_txt.gameObject.SetActive(true);
                        mask_img.SetActive(false);
                    }
                    else if (data.statusList[i].status == 2)
                    {
                        signin_btn.gameObject.SetActive(false);
                        reSignin_btn.gameObject.SetActive(false);
                        cutdown_txt.gameObject.SetActive(false);
                        mask_img.SetActive(true);
                    }
                    else if (data.statusList[i].status == 4)
                    {
                        signin_btn.gameObject.SetActive(false);
                        reSignin_btn.gameObject.SetActive(false);
                        cutdown_txt.gameObject.SetActive(false);
                        mask_img.SetActive(false);
                    }
                }
                else
                {
                    // With no countdown the countdown text is hidden, and the active button gets a
                    // fresh listener.
                    cutdown_txt.gameObject.SetActive(false);

                    if (data.statusList[i].status == 1)
                    {
                        signinAdGo.SetActive(true);
                        signin_btn.gameObject.SetActive(true);
                        reSignin_btn.gameObject.SetActive(false);
                        reSigninAdGo.SetActive(false);
                        mask_img.SetActive(false);

                        // period is copied to a local so each lambda keeps its own value;
                        // capturing i would give every listener the value i has after the loop
                        // ends.
                        int period = data.statusList[i].period;
                        signin_btn.onClick.RemoveAllListeners();
                        // Every slot passes the same data.coins, and isRetro is false here but
                        // true for re-sign.
                        signin_btn.onClick.AddListener(()=>OnSigninButtonDown(data.coins, period, false));
                    }
                    else if (data.statusList[i].status == 3)
                    {
                        signinAdGo.SetActive(false);
                        signin_btn.gameObject.SetActive(false);
                        reSignin_btn.gameObject.SetActive(true);
                        reSigninAdGo.SetActive(true);
                        mask_img.SetActive(false);

                        int period = data.statusList[i].period;
                        reSignin_btn.onClick.RemoveAllListeners();
                        reSignin_btn.onClick.AddListener(()=>OnReSigninButtonDown(data.coins, period, true));
                    }
                    else if (data.statusList[i].status == 2)
                    {
                        signinAdGo.SetActive(false);
                        reSigninAdGo.SetActive(false);
                        signin_btn.gameObject.SetActive(false);
                        reSignin_btn.gameObject.SetActive(false);
                        mask_img.SetActive(true);
                    }
                    else if (data.statusList[i].status == 4)
                    {
                        signinAdGo.SetActive(false);
                        reSigninAdGo.SetActive(false);
                        signin_btn.gameObject.SetActive(false);
                        reSignin_btn.gameObject.SetActive(false);
                        mask_img.SetActive(false);
                    }
                }
            }
        }, delegate (int c, string m)
        {
        });
    }

    /// <summary>
    /// 签到按键
    /// </summary>
    private void OnSigninButtonDown(int coin, int period, bool isRetro)
    {
        // The check-in counter is sent before the popup opens, with false here and true in the
        // re-sign handler.
        CounterUtils.SendCheckInCounter(period.ToString(),false);

        SingletonTemplate<PopupsManager>.Instance.ShowSigninPopups(coin, period, isRetro);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// 补签到按键
    /// </summary>
    private void OnReSigninButtonDown(int coin, int period, bool isRetro)
    {
        CounterUtils.SendCheckInCounter(period.ToString(),true);

        // The reward popup opens only from the ad callback, after ActionManager records the ad
        // sign-in.
        SingletonTemplate<AdsManager>.Instance.ShowAds("YOUR_AD_PLACEMENT_ID", delegate {
            ActionManager.Instance.SendAction(ActionManager.action_sign, ActionManager.action_ad_signin);
            SingletonTemplate<PopupsManager>.Instance.ShowSigninPopups(coin, period, isRetro);
        });

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// 关闭按键
    /// </summary>
    private void OnCloseButtonDown()
    {
        gameObject.SetActive(false);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void Update()
    {
        if(time > 0)
        {
            // Time.deltaTime accumulates until one second has passed; then time drops by one and
            // timer resets to zero, discarding any fraction above one second.
            timer += Time.deltaTime;

            if (timer >= 1f)
            {
                time--;
                for (int i = 0; i < 6; i++)
                {
                    // Written as minutes and seconds with two digits each: 125 gives "02:05", and
                    // 5 gives "00:05".
                    content.GetChild(i).gameObject.transform.Find("Cutdown_txt").GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", time/60, time%60);
                }
                timer = 0f;
            }

            // At zero the state is fetched again; a new positive timing restarts the countdown,
            // otherwise the buttons become active.
            if (time <= 0)
            {
                UpdateSigninPanel();
            }
        }
    }

    /// <summary>
    /// 请求主页面信息
    /// </summary>
    void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo(delegate (MainPageData data)
        {
            // Converts the coin value with Utility.TransUnit for the gold label and stores the raw
            // value in GameManager.totalCoin.
            SingletonTemplate<UIManager>.Instance.preparePanel.GetComponent<PreparePanel>().gold_txt.text = Utility.TransUnit(data.coin);
            SingletonTemplate<GameManager>.Instance.totalCoin = data.coin;
        }, delegate (int code, string msg)
        {
        });
    }
}

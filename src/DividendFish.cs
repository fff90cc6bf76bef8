/*
 * Shows the dividend panel. Awake caches the text fields under DownPanel and wires the close,
 * question and question-close buttons. Every OnEnable requests fresh figures from
 * ApiRepository.DividendFish and writes them into those texts. Failed requests are ignored, so the
 * previous values stay on screen. The question panel is opened and closed by its two buttons, each
 * with a click sound and a haptic tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class DividendFish : MonoBehaviour
{
    public GameObject questionPanel;

    private Text rmb_txt;
    private Text totalPersonNum_txt;
    private Text todayPersonNum_txt;
    private Text todayPreparePersonNum_txt;
    private Text lastDayEarn_txt;
    private Text totalEarn_txt;

    void Awake()
    {
        // Found once by fixed child paths. Renaming or moving any of these objects makes Find
        // return null, and Awake then throws.
        rmb_txt = transform.Find("DownPanel").transform.Find("Panel1").transform.Find("RMB_txt").GetComponent<Text>();
        totalPersonNum_txt = transform.Find("DownPanel").transform.Find("Panel1").transform.Find("TotalPersonNum_txt").GetComponent<Text>();
        todayPersonNum_txt = transform.Find("DownPanel").transform.Find("Panel1").transform.Find("TodayPersonNum_txt").GetComponent<Text>();
        todayPreparePersonNum_txt = transform.Find("DownPanel").transform.Find("Panel1").transform.Find("TodayPreparePersonNum_txt").GetComponent<Text>();

        lastDayEarn_txt = transform.Find("DownPanel").transform.Find("Panel2").transform.Find("LastDayEarn_txt").GetComponent<Text>();
        totalEarn_txt = transform.Find("DownPanel").transform.Find("Panel2").transform.Find("TotalEarn_txt").GetComponent<Text>();

        transform.Find("TopPanel").transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
        transform.Find("DownPanel").transform.Find("Panel2").transform.Find("Question_btn").GetComponent<Button>().onClick.AddListener(OnQuestionButtonDown);
        // The first Button found under the question panel is the one that closes it.
        transform.Find("QuestionPanel").GetComponentInChildren<Button>().onClick.AddListener(OnQuestitonPanelCloseButtonDown);
    }

    void OnEnable()
    {
        // Runs every time the panel is reopened, so the figures are refreshed each time it is
        // shown.
        UpdateDividendFishPanel();
    }

    private void UpdateDividendFishPanel()
    {
        ApiRepository.Instance.DividendFish(data =>
        {
            // yesterdayEarnings is a float formatted through Utility.TransNum behind a yuan sign.
            // The other five values are integers shown as plain numbers.
            rmb_txt.text = string.Format("¥ {0}", Utility.TransNum(data.yesterdayEarnings));
            totalPersonNum_txt.text = data.totalNetwork.ToString();
            todayPersonNum_txt.text = data.outputToday.ToString();
            todayPreparePersonNum_txt.text = data.todayWithOutput.ToString();

            lastDayEarn_txt.text = data.totalRevenueYesterday.ToString();
            totalEarn_txt.text = data.historicalTotalRevenue.ToString();
        }, (code, msg) => { });
    }

    void OnQuestionButtonDown()
    {
        questionPanel.SetActive(true);
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void OnQuestitonPanelCloseButtonDown()
    {
        questionPanel.SetActive(false);
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void OnCloseButtonDown()
    {
        gameObject.SetActive(false);
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}

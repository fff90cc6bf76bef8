/*
 * Holds the shared game state and progress values that the other managers read through its
 * singleton, and drives the opening sequence. Awake caps the frame rate, loads the fish name and
 * award lists, and has SpawnManager create the submarine, which fills _Submarine and _net. Start
 * then activates the map environment and picks onboarding guides. StartGame switches to Dive and
 * spawns the depth lines, waves, bubbles, stones and fishes that Submarine and the net then act
 * on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : SingletonTemplate<GameManager>
{
    [HideInInspector]
    public GameState _State;
    [HideInInspector]
    public Submarine _Submarine;
    [HideInInspector]
    public Net _net;
    public int mapNum;
    public int totalCoin;
    public int depth;
    public int increaseCost;
    public int level;

    public bool havaEpicFish;

    public List<string> fishName = new List<string>();
    public List<int> fishAward = new List<int>();

    public List<string> mapName = new List<string>();
    public List<int> leastDiamondFishLevel = new List<int>();
    public List<float> leastDiamondFishDiamond = new List<float>();

    void Awake()
    {
        Application.targetFrameRate = 60;//设置游戏帧率为60帧
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GetFishInfo();
        // Runs in Awake so that _Submarine and _net are set before any Start method, such as
        // CameraManager's, reads them.
        SingletonTemplate<SpawnManager>.Instance.GenerateSubmarine();
    }

    void Start()
    {
        SingletonTemplate<SpawnManager>.Instance.GenerateEnv();
        Guide();
    }

    public void StartGame()
    {
        // On the very first call this only shows the finger guide and sets its flag, so the dive
        // starts on the next call.
        if (PlayerPrefs.GetInt("FingerGuide", 0) == 0)
        {
            SingletonTemplate<UIManager>.Instance.gamePanel.UpdateFingerGuide(true);
            PlayerPrefs.SetInt("FingerGuide", 1);
            return;
        }

        CounterUtils.SendCatchFishCounter();
        _State = GameState.Dive;
        StartCoroutine(_net.RecoverNetShape());
        SingletonTemplate<SpawnManager>.Instance.GenerateDepthLine();
        SingletonTemplate<SpawnManager>.Instance.GenerateWave();
        SingletonTemplate<SpawnManager>.Instance.GenerateBubble();
        SingletonTemplate<SpawnManager>.Instance.GenerateStone();
        SingletonTemplate<SpawnManager>.Instance.GenerateFishes();
    }

    public void ReloadScene()
    {
        SceneManager.LoadScene("Game");
    }

    public void Guide()
    {
        // Checked before the one-off guides and without a return, so depthGuide2 can show together
        // with one of them.
        if (totalCoin >= increaseCost)
        {
            SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.depthGuide2, true);
        }

        // The guides below are tried in priority order. Each sets its PlayerPrefs flag so it shows
        // once, and the returns limit a call to one of them.
        if (PlayerPrefs.GetInt("IsFirst", 1) == 1)
        {
            SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.startGuide, true);
            PlayerPrefs.SetInt("IsFirst", 0);
            return;
        }
        if (PlayerPrefs.GetInt("PlayGame", 0) == 1 && PlayerPrefs.GetInt("DailyAwardGuide", 0) == 0)
        {
            SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.dailyAwardGuide, true);
            PlayerPrefs.SetInt("DailyAwardGuide", 1);
            return;
        }
        if (PlayerPrefs.GetInt("DepthGuide", 0) == 0 && totalCoin >= increaseCost)
        {
            SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.depthGuide, true);
            PlayerPrefs.SetInt("DepthGuide", 1);
            return;
        }
        if (PlayerPrefs.GetInt("DepthGuide", 0) == 1 && PlayerPrefs.GetInt("CollectFishGuide", 0) == 0 && PlayerPrefs.GetInt("ClickUnlockPopups", 0) == 1)
        {
            SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.collectFishGuide, true);
            PlayerPrefs.SetInt("CollectFishGuide", 1);
            return;
        }
        if (PlayerPrefs.GetInt("DividendFishGuide", 0) == 0 && PlayerPrefs.GetInt("DepthGuide", 0) == 1)
        {
            SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.dividendFishGuide, true);
            PlayerPrefs.SetInt("DividendFishGuide", 1);
            return;
        }
        if (PlayerPrefs.GetInt("MapGuide", 0) == 0 && level >= 11)
        {
            SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.mapGuide, true);
            PlayerPrefs.SetInt("MapGuide", 1);
        }
    }

    void GetFishInfo()
    {
        // Each level entry adds one name and one coin award, so fishName[i] and fishAward[i]
        // describe the same level. If parsing yields null, both lists stay empty.
        FishData fishData = JsonUtility.FromJson<FishData>(PlayerPrefsUtils.GetFishInfo());
        if (fishData == null) return;
        foreach (var item in fishData.levelList)
        {
            fishName.Add(item.levelName);
            fishAward.Add(item.levelCoin);
        }
    }
}

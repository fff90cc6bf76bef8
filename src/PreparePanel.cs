/*
 * Drives the lobby screen: its buttons open feature panels, hide the matching guide object and
 * play click feedback. RequestMainPageInfo fetches the player's state, writes it to the UI and
 * copies level, map, cost, coins, depth and the diamond-fish flag into GameManager.
 * OnIncreaseDepthButtonDown reads those copies for its local checks before it asks the server, and
 * it refreshes them after a successful increase. Awake binds every button and sends the first
 * request, so the GameManager values are only as fresh as the latest response.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CommonLibrary.Http;

public class PreparePanel : MonoBehaviour
{
	public GameObject unlockPopups;
	private Text nowDepth_txt, increaseDepthCost_txt;
	/// <summary>
	/// Public for other scripts but hidden from the Inspector; Awake assigns it from
	/// CoinPanel/Coin_txt.
	/// </summary>
	[HideInInspector] public Text gold_txt;
	
	public GameObject personalCenterPanel;
	public GameObject dividendFishPanel;
	public GameObject mapPanel;
	public GameObject fishCollectPanel;
	public GameObject rankListPanel;
	public GameObject invitePanel;
	public GameObject turntablePanel;
	public GameObject signinPanel;
	public GameObject dailyAwardPanel;
	public GameObject awardPopups;
	public GameObject errorPopups;
	public GameObject signPopups;

	[Header("=========")]
	//引导层
	public GameObject depthGuide;
	public GameObject collectFishGuide;
	public GameObject mapGuide;
	public GameObject dailyAwardGuide;
	public GameObject depthGuide2;
	public GameObject startGuide;
	public GameObject dividendFishGuide;

	private void Awake()
	{
		nowDepth_txt = transform.Find("IncreaseDepth_btn").transform.Find("NowDepth_txt").GetComponent<Text>();
		increaseDepthCost_txt = transform.Find("IncreaseDepth_btn").transform.Find("Cost_txt").GetComponent<Text>();
		gold_txt = transform.Find("CoinPanel").transform.Find("Coin_txt").GetComponent<Text>();
		
		transform.Find("PersonalCenter_btn").GetComponent<Button>().onClick.AddListener(OnPersonalCenterButtonDown);
		transform.Find("PersonalCenter_btn").Find("Info_btn").GetComponent<Button>().onClick.AddListener(OnPersonalCenterButtonDown);
		transform.Find("DividendFish_btn").GetComponent<Button>().onClick.AddListener(OnDividendFishButtonDown);
		transform.Find("FishCollect_btn").GetComponent<Button>().onClick.AddListener(OnFishCollectButtonDown);
		transform.Find("RankList_btn").GetComponent<Button>().onClick.AddListener(OnRankListButtonDown);
		transform.Find("Invite_btn").GetComponent<Button>().onClick.AddListener(OnInviteButtonDown);
		transform.Find("Turntable_btn").GetComponent<Button>().onClick.AddListener(OnTurntableButtonDown);
		transform.Find("Signin_btn").GetComponent<Button>().onClick.AddListener(OnSigninButtonDown);
		transform.Find("DailyAward_btn").GetComponent<Button>().onClick.AddListener(OnDailyAwardButtonDown);
		transform.Find("Map_btn").GetComponent<Button>().onClick.AddListener(OnMapButtonDown);
		transform.Find("IncreaseDepth_btn").GetComponent<Button>().onClick.AddListener(OnIncreaseDepthButtonDown);
		transform.Find("Start_btn").GetComponent<Button>().onClick.AddListener(OnStartButtonDown);
		Init();
	}

	private void Start()
	{
		// -210 is the depth RequestMainPageInfo assigns once the level reaches mapId * 10. Start
		// sees it only if GameManager already holds that value, because the request sent from
		// Awake writes depth in its callback.
		if (SingletonTemplate<GameManager>.Instance.depth == -210)
		{
			increaseDepthCost_txt.text = "MAX";
		}
	}

	//初始化
	private void Init()
	{
		RequestMainPageInfo();
		UpdateNewFishCollectShow();
	}

	//点击个人中心按钮
	private void OnPersonalCenterButtonDown()
	{
		personalCenterPanel.SetActive(true);
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击红利鱼按钮
	private void OnDividendFishButtonDown()
	{
		// "4", "2" and "1" are the click-counter ids sent for the dividend fish, turntable and
		// daily award buttons.
		CounterUtils.SendFuncClickCounter("4");
		dividendFishPanel.SetActive(true);
		SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.dividendFishGuide, false);
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击开始按钮
	private void OnStartButtonDown()
	{
		// The game is started before the panels swap, and the lobby is hidden through UIManager's
		// reference to it.
		SingletonTemplate<GameManager>.Instance.StartGame();
		SingletonTemplate<UIManager>.Instance.gamePanel.gameObject.SetActive(true);
		SingletonTemplate<UIManager>.Instance.preparePanel.gameObject.SetActive(false);
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击地图按钮
	private void OnMapButtonDown()
	{
		mapPanel.SetActive(true);
		SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.mapGuide, false);
		SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.mapGuide, false);

		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击增加深度按钮
	private void OnIncreaseDepthButtonDown()
	{
		// These checks run locally on GameManager values from the last main-page response. Level
		// 21 on map 2 gives 21 % 10 == 1 and 21 / 10 == 2, so the map is at its maximum and
		// nothing is sent.
		if (SingletonTemplate<GameManager>.Instance.level % 10 == 1 && SingletonTemplate<GameManager>.Instance.level / 10 == SingletonTemplate<GameManager>.Instance.mapNum)
		{
			GameObject popups = Instantiate(signPopups, GameObject.Find("Canvas").transform);
            popups.transform.Find("Text").GetComponent<Text>().text = "已到达本地图最大深度";
            Destroy(popups, 1f);
			//播放音效
			SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
			//震动反馈
			MultHaptic.HapticMedium();
			return;
		}
		// Coins are compared with the cost cached from the last response, and the server request
		// follows only if this check passes.
		if (SingletonTemplate<GameManager>.Instance.totalCoin < SingletonTemplate<GameManager>.Instance.increaseCost)
		{
			GameObject popups = Instantiate(signPopups, GameObject.Find("Canvas").transform);
            popups.transform.Find("Text").GetComponent<Text>().text = "金币不足，进行捞鱼或每日奖励可获得大量金币";
            Destroy(popups, 1f);
			//播放音效
			SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
			//震动反馈
			MultHaptic.HapticMedium();
			return;
		}
		// On success the unlock popup is shown and the main page is requested again, which
		// refreshes the level, cost and coin copies used by the checks above.
		ApiRepository.Instance.IncreaseDepth(
		(IncreaseDepthData data) =>
		{
			ShowUnlockPopups(data);
			RequestMainPageInfo();
			SingletonTemplate<UIManager>.Instance.GetDiamondFish();
			//播放音效
			SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
			//震动反馈
			MultHaptic.HapticMedium();
		}, 
		(int c, string m) =>
		{
			GameObject popups = Instantiate(errorPopups, GameObject.Find("Canvas").transform);
			// Destroy with a delay leaves the object in place for 2 s, so the text set afterwards
			// still shows.
			Destroy(popups, 2.0f);
			popups.transform.Find("Text").GetComponent<Text>().text = "网络请求错误";
		});
		// The depth guides are hidden whenever a request is sent, before its result is known; the
		// early returns above leave the guides as they are.
		SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.depthGuide2, false);
		SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.depthGuide, false);
	}

	//点击图鉴按钮
	private void OnFishCollectButtonDown()
	{
		// Clearing the flag does not hide the badge here; the badge follows the flag only when
		// UpdateNewFishCollectShow runs.
		PlayerPrefs.SetInt("NewFish", 0);
		SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.collectFishGuide, false);
		// The panel is brought on screen by tweening its local Y to 0 over 0.5 s instead of being
		// activated.
		fishCollectPanel.transform.DOLocalMoveY(0, 0.5f);
		fishCollectPanel.GetComponent<FishCollect>().UpdateFishCollectPanel();
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击排行榜按钮
	private void OnRankListButtonDown()
	{
		// Setting matchWidthOrHeight to 1 makes the shared Canvas scale by screen height; the
		// ranking panel is opened after that.
		GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight = 1f;
		rankListPanel.SetActive(true);
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击邀请按钮
	private void OnInviteButtonDown()
	{
		invitePanel.SetActive(true);
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击转盘按钮
	private void OnTurntableButtonDown()
	{
		CounterUtils.SendFuncClickCounter("2");
		turntablePanel.SetActive(true);
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击签到按钮
	private void OnSigninButtonDown()
	{
		signinPanel.SetActive(true);
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//点击每日奖励按钮
	private void OnDailyAwardButtonDown()
	{
		// A disabled button means the AvoidQuickClick coroutine below is still running. The
		// warning is shown and no request is sent.
		if (!transform.Find("DailyAward_btn").GetComponent<Button>().enabled)
		{
			SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("点击过于频繁", 1f);
			return;
		}
		ApiRepository.Instance.DailyAward(
		(DailyAwardData data) =>
		{
			// The click guard starts only on success, so a failed request leaves the button
			// enabled for another try.
			StartCoroutine(Utility.AvoidQuickClick(transform.Find("DailyAward_btn").GetComponent<Button>()));
			CounterUtils.SendFuncClickCounter("1");
			int amount = data.amount;
			//小金币
			GameObject popups = Instantiate(awardPopups, GameObject.Find("Canvas").transform);
			popups.transform.Find("Popups").transform.Find("Amount_txt").GetComponent<Text>().text = amount.ToString();
			// The popup receives the amount both as displayed text and in DailyAwardPopups.amount.
			popups.GetComponent<DailyAwardPopups>().amount = amount;
		}, 
		(int c, string m) =>
		{
			GameObject popups = Instantiate(errorPopups, GameObject.Find("Canvas").transform);
			Destroy(popups, 2.0f);
			if (c == 64) //今日广告次数已用完
			{
				popups.transform.Find("Text").GetComponent<Text>().text = "今日广告次数已用完";
			}
			else
			{
				popups.transform.Find("Text").GetComponent<Text>().text = "网络请求错误";
			}
		});
		// As with depth, the guide is hidden and feedback plays as soon as the request is sent,
		// whatever its outcome.
		SingletonTemplate<UIManager>.Instance.preparePanel.UpdateGuide(SingletonTemplate<UIManager>.Instance.preparePanel.dailyAwardGuide, false);
		//播放音效
		SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
		//震动反馈
		MultHaptic.HapticMedium();
	}

	//显示图鉴是否有新鱼
	public void UpdateNewFishCollectShow()
    {
		// NewFish 0 hides the badge and 1 shows it; any other stored value leaves the badge as it
		// was.
		if (PlayerPrefs.GetInt("NewFish", 0) == 0)
		{
            transform.Find("FishCollect_btn").transform.Find("New_img").gameObject.SetActive(false);
			return;
		}
		if (PlayerPrefs.GetInt("NewFish", 0) == 1)
		{
            transform.Find("FishCollect_btn").transform.Find("New_img").gameObject.SetActive(true);
			return;
		}
	}

	//控制引导是否显示
	public void UpdateGuide(GameObject go, bool b)
    {
		go.SetActive(b);
    }

	//获取主页面信息
	private void RequestMainPageInfo()
    {
		ApiRepository.Instance.MainPageInfo(
		(MainPageData data) =>
		{
			// The UI elements are looked up again inside the callback, rather than taken from the
			// fields set in Awake.
			RawImage headIcon_img = transform.Find("PersonalCenter_btn").GetComponentInChildren<RawImage>();
			Text diamond_txt = transform.Find("PersonalCenter_btn").Find("Diamond_txt").GetComponent<Text>();
			Text coin_txt = transform.Find("CoinPanel").Find("Coin_txt").GetComponent<Text>();
			Text award_txt = transform.Find("DividendFish_btn").Find("Award_txt").GetComponent<Text>();
			Text mapName_txt = transform.Find("Map_btn").Find("MapName_txt").GetComponent<Text>();
			Text nowDepth_txt = transform.Find("IncreaseDepth_btn").Find("NowDepth_txt").GetComponent<Text>();
			Text cost_txt = transform.Find("IncreaseDepth_btn").Find("Cost_txt").GetComponent<Text>();
			// mapId is 1-based: mapName is indexed with mapId - 1, so mapId 1 reads the first
			// name.
			int mapId = data.mapId;
			int level = data.level;
			//UI显示
			if (string.IsNullOrEmpty(data.avatar))
				SingletonTemplate<UIManager>.Instance.SetDefaultHeadIcon(headIcon_img);
			else
				WebManager._instance.RequestTexture(data.avatar, (texture) =>
				{
					headIcon_img.texture = texture;
				});
			diamond_txt.text = Utility.ConvertDiamonds(data.diamond);
			coin_txt.text = Utility.TransUnit(data.coin);
			award_txt.text = string.Format("¥ {0}", Utility.ConvertDiamonds(data.bonusEarningYesterday));
			mapName_txt.text = SingletonTemplate<GameManager>.Instance.mapName[mapId - 1];
			int depth = 0;
			// Each map spans ten levels and each level is 21 m deep. On map 2 at level 13, 13 <
			// 20, so depth = -21 * (13 - 10) = -63; level 20 or more gives the floor of -210.
			if (level >= mapId * 10)
				depth = -210;
			else
				depth = -21 * (level - (mapId - 1) * 10);
			nowDepth_txt.text = string.Format("{0}米", depth);
			SingletonTemplate<GameManager>.Instance.level = level;
			SingletonTemplate<GameManager>.Instance.mapNum = mapId;
			SingletonTemplate<GameManager>.Instance.increaseCost = data.nextLevelRequiredCoin;
			SingletonTemplate<GameManager>.Instance.totalCoin = data.coin;
			SingletonTemplate<GameManager>.Instance.depth = depth;
			// The flag is true only for the exact string "true".
			SingletonTemplate<GameManager>.Instance.havaEpicFish = data.diamondFishShowUp == "true";
			// MAX uses the same test as the early return in OnIncreaseDepthButtonDown. Level 20 on
			// map 2 already shows -210 m but still shows a cost, since 20 % 10 is 0; level 21
			// shows MAX.
			if (level % 10 == 1 && level / 10 == mapId)
				cost_txt.text = "MAX";
			else
				cost_txt.text = Utility.TransUnit(data.nextLevelRequiredCoin);
		}, 
		(int c, string m) =>
		{
			// A failed request leaves the previous UI and GameManager values untouched.
			;
		});
	}

	//显示解锁新图鉴界面
	private void ShowUnlockPopups(IncreaseDepthData data)
    {
		GameObject popups = Instantiate(unlockPopups, GameObject.Find("Canvas").transform);
		Image fish_img = popups.transform.Find("Popups").transform.Find("Fish_img").GetComponent<Image>();
		Text fish_txt = popups.transform.Find("Popups").Find("Lv_panel").Find("txt").GetComponent<Text>();
		GameObject diamond_img = popups.transform.Find("Popups").Find("Fish_img").Find("Diamond_img").gameObject;
		GameObject sign_txt = popups.transform.Find("Popups").Find("Sign_txt").gameObject;
		// data.level is 1-based: level 3 loads sprite Fish/Common/3 and the name at fishName[2].
		fish_img.sprite = Resources.Load<Sprite>("Fish/Common/" + data.level);
		fish_txt.text = string.Format("Lv.{0} {1}", data.level, SingletonTemplate<GameManager>.Instance.fishName[data.level - 1]);
		// The diamond badge and its sign text are shown together only when diamondFishShowUp is
		// exactly "true".
		if (data.diamondFishShowUp == "true")
        {
			diamond_img.SetActive(true);
			sign_txt.SetActive(true);
		}
		else
        {
			diamond_img.SetActive(false);
			sign_txt.SetActive(false);
		}
		
    }
}

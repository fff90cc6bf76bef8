/*
 * Fills the prepare panel from main-page JSON cached in PlayerPrefs and mirrors the values into
 * GameManager, plays a coin fly-in when claimGold is set, and shows text and popups. In Awake,
 * GetMapInfo shows lastCoin as the coin count; the coroutine's first part runs at once, calling
 * UpdateMainPageInfo, which switches to the cached total, immediately without claimGold or 1.5 s
 * later with it. GetDiamondFish then uses the level GetMapInfo stored.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;

public class UIManager : SingletonTemplate<UIManager>
{
	public PreparePanel preparePanel;
	public GamePanel gamePanel;

	public Text sign_txt;
	public GameObject coin;
	public GameObject mask_img;
	public GameObject unlockEpicFishPopups;//解锁钻石鱼的弹窗
	public Texture defaultHeadIcon;

	private void Awake()
	{
		GetMapInfo();
		StartCoroutine(GenerateCoinEffect());
		GetDiamondFish();
	}

	public void ShowSignText(string content)
	{
		// The copy goes under the object named Canvas, at local (0, -200) set after parenting.
		Text sign = Instantiate(sign_txt);
		sign.gameObject.transform.SetParent(GameObject.Find("Canvas").transform);
		sign.transform.localPosition = new Vector3(0, -200);
		sign.text = content;
	}


	//生成金币
	public IEnumerator GenerateCoinEffect()
	{
		// A nonzero claimGold flag plays the animation; the mask stays up during it.
		if (PlayerPrefs.GetInt("claimGold", 0) != 0)
		{
			mask_img.SetActive(true);
			// Spawns 40 coins under Coin at random local offsets (x -250 to 250, y -300 to 0) and
			// angles, each flying to Coin_Pos in 0.5 to 2 s and playing the coin sound when
			// destroyed.
			for (int i = 0; i < 40; i++)
			{
				GameObject _go = Instantiate(coin);
				_go.transform.SetParent(GameObject.Find("Coin").transform);
				_go.transform.localPosition = new Vector3(Random.Range(-250f, 250f), Random.Range(-300f, 0f), 0);
				_go.transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 360f)));
				float dura = Random.Range(0.5f, 2f);
				_go.transform.DOMove(GameObject.Find("Coin_Pos").transform.position, dura).SetEase(Ease.InOutQuart).OnComplete(() =>
				{
					Destroy(_go);
					SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.coin_clip);
				});
			}
			// Only 1.5 s is waited, so coins with longer flights may still be moving when the mask
			// drops and the count refreshes.
			yield return new WaitForSeconds(1.5f);

		}
		UpdateMainPageInfo();
		PlayerPrefs.SetInt("claimGold", 0);
		mask_img.SetActive(false);
	}

	private void GetMapInfo()
	{
		// If the cached JSON yields no object, nothing on the panel or in GameManager changes.
		MainPageData mainPageData = JsonUtility.FromJson<MainPageData>(PlayerPrefsUtils.GetMainPageInfo());
		if (mainPageData == null)
		{
			return;
		}

		RawImage headIcon_img = preparePanel.transform.Find("PersonalCenter_btn").GetComponentInChildren<RawImage>();
		Text diamond_txt = preparePanel.transform.Find("PersonalCenter_btn").Find("Diamond_txt").GetComponent<Text>();
		Text coin_txt = preparePanel.transform.Find("CoinPanel").Find("Coin_txt").GetComponent<Text>();
		Text curDiamond_txt = preparePanel.transform.Find("DividendFish_btn").Find("Award_txt").GetComponent<Text>();
		Text mapName_txt = preparePanel.transform.Find("Map_btn").Find("MapName_txt").GetComponent<Text>();
		Text depth_txt = preparePanel.transform.Find("IncreaseDepth_btn").Find("NowDepth_txt").GetComponent<Text>();
		Text cost_txt = preparePanel.transform.Find("IncreaseDepth_btn").Find("Cost_txt").GetComponent<Text>();

		int mapId = mainPageData.mapId;//地图id
		int level = mainPageData.level;//鱼等级
		if (string.IsNullOrEmpty(mainPageData.avatar))
		{
			SetDefaultHeadIcon(headIcon_img);
		}
		else
		{
			WebManager._instance.RequestTexture(mainPageData.avatar, (Texture2D texture) =>
			{
				headIcon_img.texture = texture;
			});
		}
		diamond_txt.text = Utility.ConvertDiamonds(mainPageData.diamond);//用户钻石数
		// Shows lastCoin rather than mainPageData.coin; lastCoin is then reset, so a later
		// UpdateMainPageInfo shows the cached total.
		coin_txt.text = Utility.TransUnit(PlayerPrefs.GetInt("lastCoin", 0));//用户金币数
		curDiamond_txt.text = "¥ " + Utility.ConvertDiamonds(mainPageData.bonusEarningYesterday);
		mapName_txt.text = GameManager.Instance.mapName[mapId - 1];//地图名称
		int curDepth = 0;//鱼深度
		// Each map spans ten levels: depth drops 21 m per level above (mapId - 1) * 10, capped at
		// -210 once level reaches mapId * 10. Map 2 at level 14 gives -21 * (14 - 10) = -84; level
		// 20 gives -210.
		if (level >= mapId * 10)
		{
			curDepth = -210;
		}
		else
		{
			curDepth = -21 * (level - (mapId - 1) * 10);
		}
		depth_txt.text = curDepth + "米";

		cost_txt.text = Utility.TransUnit(mainPageData.nextLevelRequiredCoin);

		//赋值
		GameManager.Instance.level = level;
		GameManager.Instance.mapNum = mapId;
		GameManager.Instance.increaseCost = mainPageData.nextLevelRequiredCoin;
		GameManager.Instance.totalCoin = mainPageData.coin;
		GameManager.Instance.depth = curDepth;
		// Only the exact string "true" turns the epic-fish flag on.
		GameManager.Instance.havaEpicFish = mainPageData.diamondFishShowUp == "true";
		PlayerPrefs.SetInt("lastCoin", 0);
		//成长路线最终等级
		if (level % 10 == 1 && level / 10 == mapId)
		{
			cost_txt.text = "MAX";
		}
		else
		{
			cost_txt.text = Utility.TransUnit(mainPageData.nextLevelRequiredCoin);
		}
	}

	/// <summary>
	/// Same as GetMapInfo except the coin text comes from mainPageData.coin and lastCoin is left as
	/// it is.
	/// </summary>
	public void UpdateMainPageInfo()
	{
		MainPageData mainPageData = JsonUtility.FromJson<MainPageData>(PlayerPrefsUtils.GetMainPageInfo());
		if (mainPageData == null)
		{
			return;
		}

		RawImage headIcon_img = preparePanel.transform.Find("PersonalCenter_btn").GetComponentInChildren<RawImage>();
		Text diamond_txt = preparePanel.transform.Find("PersonalCenter_btn").Find("Diamond_txt").GetComponent<Text>();
		Text coin_txt = preparePanel.transform.Find("CoinPanel").Find("Coin_txt").GetComponent<Text>();
		Text curDiamond_txt = preparePanel.transform.Find("DividendFish_btn").Find("Award_txt").GetComponent<Text>();
		Text mapName_txt = preparePanel.transform.Find("Map_btn").Find("MapName_txt").GetComponent<Text>();
		Text depth_txt = preparePanel.transform.Find("IncreaseDepth_btn").Find("NowDepth_txt").GetComponent<Text>();
		Text cost_txt = preparePanel.transform.Find("IncreaseDepth_btn").Find("Cost_txt").GetComponent<Text>();

		int mapId = mainPageData.mapId;//地图id
		int level = mainPageData.level;//鱼等级
		if (string.IsNullOrEmpty(mainPageData.avatar))
		{
			SetDefaultHeadIcon(headIcon_img);
		}
		else
		{
			WebManager._instance.RequestTexture(mainPageData.avatar, (Texture2D texture) =>
			{
				headIcon_img.texture = texture;
			});
		}
		diamond_txt.text = Utility.ConvertDiamonds(mainPageData.diamond);//用户钻石数
		coin_txt.text = Utility.TransUnit(mainPageData.coin);//用户金币数
		curDiamond_txt.text = "¥ " + Utility.ConvertDiamonds(mainPageData.bonusEarningYesterday);
		mapName_txt.text = GameManager.Instance.mapName[mapId - 1];//地图名称
		int curDepth = 0;//鱼深度
		if (level >= mapId * 10)
		{
			curDepth = -210;
		}
		else
		{
			curDepth = -21 * (level - (mapId - 1) * 10);
		}
		depth_txt.text = curDepth + "米";

		cost_txt.text = Utility.TransUnit(mainPageData.nextLevelRequiredCoin);

		//赋值
		GameManager.Instance.level = level;
		GameManager.Instance.mapNum = mapId;
		GameManager.Instance.increaseCost = mainPageData.nextLevelRequiredCoin;
		GameManager.Instance.totalCoin = mainPageData.coin;
		GameManager.Instance.depth = curDepth;
		GameManager.Instance.havaEpicFish = mainPageData.diamondFishShowUp == "true";
		//成长路线最终等级
		if (level % 10 == 1 && level / 10 == mapId)
		{
			cost_txt.text = "MAX";
		}
		else
		{
			cost_txt.text = Utility.TransUnit(mainPageData.nextLevelRequiredCoin);
		}

    }

	public void ShowUnlockEpicFishPopups()
	{
		GameObject popup = Instantiate(unlockEpicFishPopups, GameObject.Find("Canvas").transform);
		var image = popup.transform.Find("Popups").Find("Fish_img").GetComponent<Image>();
		var txt = popup.transform.Find("Popups").Find("Lv_panel").Find("txt").GetComponent<Text>();
		// The sprite is loaded from Resources at Fish/Common/ plus the level, and fishName is read
		// at level - 1, so level must be at least 1.
		image.sprite = Resources.Load<Sprite>("Fish/Common/" + GameManager.Instance.level);
		txt.text = "Lv." + GameManager.Instance.level + " " + GameManager.Instance.fishName[GameManager.Instance.level - 1];
	}

	public void GetDiamondFish()
	{

		// Asks for rewards at the current GameManager level; failures are ignored.
		ApiRepository.Instance.GetLeastDiamond(GameManager.Instance.level, (data) =>
		{
			// Null or empty data keeps the previous lists; otherwise both lists are rebuilt in
			// matching order, so index i of one pairs with index i of the other.
			if (data == null || data.Count <= 0) return;
			GameManager.Instance.leastDiamondFishLevel.Clear();
			GameManager.Instance.leastDiamondFishDiamond.Clear();
			for (int i = 0, n = data.Count; i < n; i++)
			{
				GameManager.Instance.leastDiamondFishLevel.Add(data[i].level);
				GameManager.Instance.leastDiamondFishDiamond.Add((float)data[i].reward);
				// Each reward is also stored as a float PlayerPrefs entry keyed by the bare level
				// number, such as "12".
				PlayerPrefs.SetFloat(data[i].level.ToString(), (float)data[i].reward);
			}
		}, (code, msg) =>
		{
		});
	}

	//设置图片为默认头像
	public void SetDefaultHeadIcon(RawImage img)
	{
		img.texture = defaultHeadIcon;
	}
}

// Stand-in for the game's Unity scene "Scenes/MainScene": the main page and the objects its scripts look up.
// The canvas maps screen pixels 1:1 to world units; positions and sizes only as far as the code reads them.
using FishGame.UI;
using FishGame.UI.Dialog;
using FishGame.UI.Page;
using FishGame.UI.Widget;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTables
    {
        internal static RectTransform Rect(GameObject go, float x, float y, float width, float height)
        {
            var rt = (RectTransform)go.transform;
            rt.localPosition = new Vector3(x, y, 0);
            rt.sizeDelta = new Vector2(width, height);
            return rt;
        }

        internal static BoxCollider2D Collider(GameObject go, float width, float height, bool isTrigger = false)
        {
            var c = go.AddComponent<BoxCollider2D>();
            c.size = new Vector2(width, height);
            c.isTrigger = isTrigger;
            return c;
        }

        /// <summary>The pool's 12 places, 3 by 4, as x,y on the pit panel.</summary>
        internal static Vector2 PitPosition(int index)
        {
            int i = index - 1;
            return new Vector2(-300 + i % 3 * 300, 450 - i / 3 * 300);
        }

        private static void MainScene()
        {
            MainCamera().AddComponent<cn.sharesdk.unity3d.ShareSDK>();
            Obj<StartProject>("StartProject");
            Obj<TimeManager>("TimeManager");
            Obj<CombinePanelBoxAwardManager>("CombinePanelBoxAwardManager");

            var canvas = Obj<Canvas>("Canvas").gameObject;
            // The canvas rect is set by hand here; in Unity a screen-space canvas sets its own
            // RectTransform to the screen's size and position.
            Rect(canvas, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height);
            var page = Obj<MainPageUIForm>("MainPageUIForm", canvas);
            var root = page.gameObject;
            Rect(root, 0, 0, Screen.width, Screen.height);

            page.bgView = Obj<Image>("Bg", root);
            page.fishPrefab = Resources.Load<GameObject>("UI/Prefabs/SwimFish");
            page.fishBubblePrefab = Resources.Load<GameObject>("UI/Prefabs/DiamondsBubble");
            page.coinFlyPrefabs = Resources.Load<GameObject>("UI/Prefabs/CoinFly");
            page.diamondFlyPrefabs = Resources.Load<GameObject>("UI/Prefabs/DiamondFly");
            page.fishPanel = Rect(Obj("FishPanel", root), 0, 100, 1000, 1300);

            // The pits (fixed places) and, over them, the fish tiles that a fish takes when it is placed.
            var pitPanel = Obj("PitPanel", root);
            Rect(pitPanel, 0, 100, 1000, 1300);
            var fishTiles = Obj("FishTiles", root);
            Rect(fishTiles, 0, 100, 1000, 1300);
            for (int i = 1; i <= 12; i++)
            {
                var p = PitPosition(i);
                var pit = Obj("Pit" + i, pitPanel);
                Rect(pit, p.x, p.y, 240, 240);
                Collider(pit, 240, 240);
                var index = pit.AddComponent<CombinePanelIndex>();
                index.initIndex = i;
                index.isLock = i >= 9;
                index.imgLock = Obj("ImgLock", pit, i >= 9);
                index.imgLock.AddComponent<PitUnLock>();
                index.preUnLockTips = Obj("PreUnLockTips", pit, false);
                index.BtnUnLock = Obj("BtnUnLock", index.imgLock);
                pit.AddComponent<CombinePanelBoxAward>().boxAward = Obj("BoxAward", pit, false);

                var tile = Obj("Fish" + i, fishTiles);
                Rect(tile, p.x, p.y, 240, 240);
                Collider(tile, 200, 200);
                tile.AddComponent<CombineFishIndex>().initIndex = i;
                Obj<ParticleSystem>("UpgradeTeXiao", tile);
            }
            page.fixedCombinePitPanel = pitPanel.transform;
            page.fixedCombinePanel = fishTiles.transform;
            var pool = Obj("CombinePanel", root);
            pool.tag = "CombinePanel";
            Rect(pool, 0, 100, 1000, 1300);
            Collider(pool, 1000, 1300, true);
            var recycle = Obj<global::UI.RecoveryFish>("RecoveryFish", root).gameObject;
            Rect(recycle, 0, -800, 300, 200);
            Collider(recycle, 300, 200);

            Obj("Coin", root);
            Rect(Obj("ImgProduceCoin", root), -400, 880, 60, 60);
            Rect(Obj("ImgDiamond", root), 100, 880, 60, 60);
            Rect(Obj("fishFoodPos", root), 0, -600, 60, 60);

            page.currentCoinText = Obj<Text>("CurrentCoinText", root);
            page.currentCoinText.gameObject.AddComponent<global::UI.Widget.TextZoom>();
            page.currentCoinSecText = Obj<Text>("CurrentCoinSecText", root);
            page.currentDiamondsText = Obj<Text>("CurrentDiamondsText", root);
            page.maxFishLevelText = Obj<Text>("MaxFishLevelText", root);
            page.nextAddFishNeedCoinsText = Obj<Text>("NextAddFishNeedCoinsText", root);
            page.bonusEarningYesterdayText = Obj<Text>("BonusEarningYesterdayText", root);
            page.txtEatFishGameEngine = Obj<Text>("TxtEatFishGameEngine", root);

            // The quick-buy handler is wired on the area around the price button: a tap still answers
            // ("当前鱼币不够") while the code has switched that Button off.
            page.fastAddBtn = Obj<Button>("FastAddPriceBtn", Btn("FastAddBtn", root, page.OnFastAddFishClickEvent).gameObject);
            Btn("FishStoreBtn", root, page.OnFishStoreBtnClickEvent);
            Btn("SignBtn", root, page.OnSignBtnClickEvent);
            Btn("TaskBtn", root, page.OnTaskBtnClickEvent);
            page.avatarImg = Obj<RawImage>("AvatarBtn", root);
            page.avatarImg.gameObject.AddComponent<Button>().onClick.AddListener(page.OnAvatarBtnClickEvent);
            Btn("WithdrawBtn", root, page.OnWithdrawBtnClickEvent);
            Btn("BonusFishBtn", root, page.OnBonusFishBtnClickEvent);
            Btn("InvestmentBtn", root, page.OnInvestmentBtnClickEvent);
            page.luckDrawBtn = Btn("LuckDrawBtn", root, page.OnLuckDrawBtnClickEvent).gameObject;
            page.btnLuckDrawPan = Btn("LuckDrawPanBtn", root, page.OnLuckDrawPanBtnClickEvent).gameObject;
            page.btnEatFishGame = Btn("EatFishGameBtn", root, page.OnEatFishBtnClickEvent).gameObject;
            page.accelerateBtn = Btn("AccelerateBtn", root, page.OnAccelerateBuffClickEvent).gameObject;
            page.autoCombineBtn = Btn("AutoCombineBtn", root, page.OnAutoCombineFishBuffClickEvent).gameObject;
            page.loveStarsBtn = Btn("LoveStarsBtn", root, page.GetOneLoveStarsBuff).gameObject;
            var online = Btn("OnlineBtn", root, page.OnOnlineBtnClickEvent).gameObject;
            online.AddComponent<global::UI.Widget.Shake>();
            page.onlineRewardStateText = Obj<Text>("OnlineRewardStateText", online);
            page.onlineRewardCountDownText = Obj<Text>("OnlineRewardCountDownText", online);
            page.loveImg = Obj<global::UI.Widget.LoveGif>("LoveImg", root);

            page.accelerateDialog = Obj("AccelerateDialog", root, false);
            Btn("AccelerateOKBtn", page.accelerateDialog, page.OnAccelerateOKBtnClickEvent);
            Btn("AccelerateCloseBtn", page.accelerateDialog, page.OnAccelerateCloseBtnClickEvent);
            page.autoCombineDialog = Obj("AutoCombineDialog", root, false);
            Btn("AutoCombineOKBtn", page.autoCombineDialog, page.OnAutoCombineOKBtnClickEvent);
            Btn("AutoCombineCloseBtn", page.autoCombineDialog, page.OnAutoCombineCloseBtnClickEvent);
            page.newUserAwardDialog = Obj("NewUserAwardDialog", root, false);
            Btn("NewUserAwardBtn", page.newUserAwardDialog, page.ClaimNewUserDiamondAward);

            MainDialogs(page, root);
        }
    }
}

// Stand-in for the game's Unity scene "Scenes/MainScene", its part that holds the main page's dialogs.
using FishGame.UI.Dialog;
using FishGame.UI.Page;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTables
    {
        /// <summary>The fish store's rows: levels 1 to 49, then the five level-50 fish.</summary>
        private const int FishStoreRows = 54;

        /// <summary>The dialogs the main page shows and hides itself, inactive until then.</summary>
        private static void MainDialogs(MainPageUIForm page, GameObject root)
        {
            var store = Obj<FishStore>("FishStoreDialog", root, false);
            store.fishContainer = Obj("FishContainer", store.gameObject).transform;
            for (int i = 1; i <= FishStoreRows; i++) Obj("FishRow" + i, store.fishContainer.gameObject);
            page.fishStoreDialog = store.gameObject;

            var task = Obj<TaskDialog>("TaskDialog", root, false);
            var daily = Obj<DailyTask>("ContainerDailyTask", task.gameObject);
            var game = Obj<GameTask>("ContainerGameTask", task.gameObject, false);
            daily.taskDialog = task.gameObject;
            game.taskDialog = task.gameObject;
            task.containerDailyTask = daily.gameObject;
            task.containerGameTask = game.gameObject;
            task.btnDailyTask = Btn("BtnDailyTask", task.gameObject, task.OnDailyTaskBtnClickEvent);
            task.btnGameTask = Btn("BtnGameTask", task.gameObject, task.OnGameTaskBtnClickEvent);
            page.taskDialog = task.gameObject;

            var sign = Obj<SignDialogPre>("SignDialog", root, false);
            sign.gridContent = Obj("GridContent", sign.gameObject).transform;
            for (int i = 1; i <= 7; i++) Obj("Day" + i, sign.gridContent.gameObject);
            sign.btnClaim = Btn("BtnClaim", sign.gameObject, sign.OnClaimBtnDoubleClickEvent).gameObject;
            sign.btnOneClaim = Btn("BtnOneClaim", sign.gameObject, sign.OnClaimBtnOneClickEvent, false).gameObject;
            page.signDialog = sign.gameObject;

            page.loveStarDialog = Obj<LoveStarDialogUIForm>("LoveStarDialog", root, false).gameObject;
            var online = Obj<OnlineDialogUIForm>("OnlineDialog", root, false);
            online.okBtn = Btn("OnlineOKBtn", online.gameObject, online.OnOKBtnClickEvent);
            page.onlineDialog = online.gameObject;
            page.investmentDialog = Obj<InvestmentDialogUIForm>("InvestmentDialog", root, false).gameObject;
            var flyBox = Obj<global::UI.Widget.FlyFish>("FlyBox", root, false).gameObject;
            Rect(flyBox, -400, 600, 150, 150);
            page.flyBoxObj = flyBox;
        }
    }
}

// Stand-in for the game's Unity scene "Scenes/MainScene", its part that holds the main page's dialogs.
using FishGame.UI.Dialog;
using FishGame.UI.Page;
using UnityEngine;

namespace Player
{
    public static partial class SceneTables
    {
        /// <summary>The dialogs the main page shows and hides itself, inactive until then.</summary>
        private static void MainDialogs(MainPageUIForm page, GameObject root)
        {
            page.fishStoreDialog = Obj<FishStore>("FishStoreDialog", root, false).gameObject;
            var task = Obj<TaskDialog>("TaskDialog", root, false);
            task.containerDailyTask = Obj<DailyTask>("ContainerDailyTask", task.gameObject).gameObject;
            task.containerGameTask = Obj<GameTask>("ContainerGameTask", task.gameObject, false).gameObject;
            page.taskDialog = task.gameObject;
            page.signDialog = Obj<SignDialogPre>("SignDialog", root, false).gameObject;
            page.loveStarDialog = Obj<LoveStarDialogUIForm>("LoveStarDialog", root, false).gameObject;
            page.onlineDialog = Obj<OnlineDialogUIForm>("OnlineDialog", root, false).gameObject;
            page.investmentDialog = Obj<InvestmentDialogUIForm>("InvestmentDialog", root, false).gameObject;
            var flyBox = Obj<global::UI.Widget.FlyFish>("FlyBox", root, false).gameObject;
            Rect(flyBox, -400, 600, 150, 150);
            page.flyBoxObj = flyBox;
        }
    }
}

// Stand-in for the game's Unity prefabs: the few parts that a prefab's scripts find already placed in it
// (rows laid out in advance, a dialog carrying its script). Everything else in a prefab is a placeholder.
using System;
using System.Collections.Generic;
using CarGame.UI.Page;
using FishGame.UI.Dialog;
using FishGame.UI.Page;
using UnityEngine;

namespace Player
{
    public static class PrefabTables
    {
        private static readonly Dictionary<string, Action<GameObject>> Tables = new Dictionary<string, Action<GameObject>>
        {
            {
                "UI/Prefabs/page/WithdrawPageUIForm", go =>
                {
                    var form = go.GetComponent<WithdrawPageUIForm>();
                    form.taskGradLayout = Rows(go, "TaskGradLayout", "Tile", 6);
                }
            },
            {
                "UI/Prefabs/page/BonusFishPageUIForm", go =>
                {
                    go.GetComponent<BonusFishPageUIForm>().listGradLayout = Rows(go, "ListGradLayout", "Row", 10);
                }
            },
            {
                "UI/Prefabs/page/UserCenterPageUIForm", go =>
                {
                    go.GetComponent<UserCenterPageUIForm>().inputInviteCodeDialog =
                        SceneTables.Obj<InputInviteCodeDialog>("InputInviteCodeDialog", go, false).gameObject;
                }
            },
            {
                "UI/Prefabs/page/LuckDrawPanPageUIForm", go =>
                {
                    // The eight cards of the wheel, each with its prize icons hidden until the list names its type,
                    // and the result panel hidden until a prize is shown.
                    var form = go.GetComponent<LuckDrawPanPageUIForm>();
                    var cards = new GameObject[8];
                    for (int i = 0; i < cards.Length; i++)
                    {
                        cards[i] = SceneTables.Obj("Card" + (i + 1), go);
                        foreach (var icon in new[] { "ImgPhone", "ImgCoin", "ImgDiamond", "ImgThank" }) SceneTables.Obj(icon, cards[i], false);
                    }
                    form.card1 = cards[0];
                    form.card2 = cards[1];
                    form.card3 = cards[2];
                    form.card4 = cards[3];
                    form.card5 = cards[4];
                    form.card6 = cards[5];
                    form.card7 = cards[6];
                    form.card8 = cards[7];
                    form.awardDialog = SceneTables.Obj("AwardDialog", go, false);
                    form.txtAward = SceneTables.Obj<UnityEngine.UI.Text>("TxtAward", form.awardDialog);
                    form.imgAwardPhone = SceneTables.Obj("ImgAwardPhone", form.awardDialog, false);
                    form.imgAwardCoin = SceneTables.Obj("ImgAwardCoin", form.awardDialog, false);
                    form.imgAwardDiamond = SceneTables.Obj("ImgAwardDiamond", form.awardDialog, false);
                }
            },
            // Dialogs whose script is named otherwise than the prefab file.
            { "UI/Prefabs/dialog/UnLockNewFishDialog", go => go.AddComponent<UnLockNewFishAwardDialog>() },
            { "UI/Prefabs/dialog/UnLockNewSpecialFishDialog", go => go.AddComponent<UnLockNewSpecialFishAwardDialog>() },
            {
                "UI/Prefabs/dialog/EatFishGameEngineDialog", go =>
                {
                    var dialog = go.GetComponent<EatFishGameEngineDialog>();
                    dialog.btnOk = SceneTables.Obj("BtnOk", go);
                    dialog.btnClose = SceneTables.Obj("BtnClose", go);
                }
            },
        };

        public static void Build(string path, GameObject prefab)
        {
            Action<GameObject> table;
            if (Tables.TryGetValue(path, out table)) table(prefab);
        }

        /// <summary>A layout with its rows placed in advance.</summary>
        private static Transform Rows(GameObject parent, string name, string row, int count)
        {
            var layout = SceneTables.Obj(name, parent);
            for (int i = 1; i <= count; i++) SceneTables.Obj(row + i, layout);
            return layout.transform;
        }
    }
}

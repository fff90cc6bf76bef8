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

/*
 * Shows the coin reward given after a pit is unlocked, formatted by CoinsConvertUtils with a coin
 * suffix. Init stores the amount and the callback; the OK button passes that same stored amount
 * back, and closing dismisses the object through DialogHelper.
 */
using FishGame.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class UnLockPitAfterDialog : MonoBehaviour
    {
        private System.Action<double> okBtnAction;
        private double coins;
        public Text txtAward;

        public void Init(double coins, System.Action<double> okBtnAction)
        {
            this.okBtnAction = okBtnAction;
            this.coins = coins;
            txtAward.text = CoinsConvertUtils.TransUnit(coins) + "鱼币";
        }

        public void OnOkBtnClickEvent()
        {
            okBtnAction?.Invoke(coins);
        }

        public void OnCloseBtnClickEvent()
        {
            CloseDialog();
        }

        private void CloseDialog()
        {
            DialogHelper.Dismiss(gameObject,true);
        }
    }
}

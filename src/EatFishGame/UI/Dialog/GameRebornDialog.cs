/*
 * Shows a reborn dialog that reports the player's choice through one stored callback. The OK
 * button passes true and the close button passes false, and either button then dismisses the
 * dialog through DialogHelper.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;
using EatFishGame.Utils;

namespace EatFishGame.UI.Dialog
{
    public class GameRebornDialog : MonoBehaviour
    {
        private double coins;
        private int diamonds;
        private Action<bool> btnClickAction;
        
        public void AddBtnClickAction(Action<bool> btnClickAction)
        {
            this.btnClickAction = btnClickAction;
        }
        
        /// <summary>
        /// AddBtnClickAction must be called before either button is pressed, because the callback
        /// is invoked without a null check.
        /// </summary>
        public void OnOKBtnClickEvent()
        {
            btnClickAction(true);
            DismissDialog();
        }

        public void OnCloseBtnClickEvent()
        {
            btnClickAction(false);
            DismissDialog();
        }

        private void DismissDialog()
        {
            DialogHelper.DismissDialog(gameObject, true);
        }
    }
}

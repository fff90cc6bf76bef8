/*
 * Holds a single OK callback; AddOnOKBtnClickAction replaces any earlier one, and the OK button
 * runs it if one is set.
 */
using System;
using FishGame.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class HttpErrorDialog : MonoBehaviour
    {
        private Action okSuccessAction;

        public void AddOnOKBtnClickAction(Action okSuccessAction)
        {
            this.okSuccessAction = okSuccessAction;
        }

        public void OnOkBtnClickEvent()
        {
            okSuccessAction?.Invoke();
        }
    }
}

/*
 * Provides a question-and-answer page; both its close button and ClosePage just close the form
 * through the base class.
 */
using CommonLibrary.Http;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Page
{
    public class QAPageUIForm : BaseUIForm
    {
        public void ClosePage()
        {
            CloseUIForm();
        }

        public void OnCloseBtnClickEvent()
        {
            ClosePage();
        }
    }
}

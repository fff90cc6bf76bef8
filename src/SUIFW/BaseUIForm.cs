using System.Collections;
using CarGame.Utils.Toast;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// 基类窗体: every UI form derives from this. A form opened by name is one instance, shown and
    /// hidden by UIManager through Display/Hiding/Redisplay/Freeze.
    /// </summary>
    public abstract class BaseUIForm : MonoBehaviour
    {
        /// <summary>
        /// Two activations closer than this count as one (the double tap, or the hide-then-show
        /// that follows loading a form).
        /// </summary>
        private const float FastDoubleSeconds = 0.5f;

        private UIType _CurrentUIType = new UIType();

        private float _LastEnableTime = -1f;

        private Coroutine _ShowLoadingCoroutine;

        public UIType CurrentUIType
        {
            get { return _CurrentUIType; }
            set { _CurrentUIType = value; }
        }

        #region 窗体的状态 (called by UIManager)

        public void Display()
        {
            gameObject.SetActive(true);
            transform.SetAsLastSibling();
        }

        public void Hiding()
        {
            gameObject.SetActive(false);
        }

        public void Redisplay()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// The form stays visible beneath the one opened over it.
        /// </summary>
        public void Freeze()
        {
            gameObject.SetActive(true);
        }

        #endregion

        /// <summary>
        /// Opens the form with this name (its name in the form table).
        /// </summary>
        protected void OpenUIForm(string uiFormName)
        {
            UIManager.GetInstance().ShowUIForms(uiFormName);
        }

        /// <summary>
        /// Closes this form; its name is its class name.
        /// </summary>
        protected void CloseUIForm()
        {
            UIManager.GetInstance().CloseUIForms(GetType().Name);
        }

        protected void ReceiveMessage(string messageType, MessageCenter.DelMessageDelivery handler)
        {
            MessageCenter.AddMsgListener(messageType, handler);
        }

        /// <summary>
        /// 防止双击: true when this call follows the previous one by less than FastDoubleSeconds.
        /// Forms call it first in OnEnable and skip their refresh when it is true.
        /// </summary>
        protected bool checkFastDouble()
        {
            float now = Time.time;
            bool isFast = _LastEnableTime >= 0 && now - _LastEnableTime < FastDoubleSeconds;
            _LastEnableTime = now;
            return isFast;
        }

        /// <summary>
        /// Shows the loading overlay after the delay (at once for 0) unless DismissLoading comes
        /// first, so a quick reply shows no overlay.
        /// </summary>
        protected void ShowLoadingAfterSeconds(float seconds)
        {
            StopShowLoading();
            if (seconds <= 0)
            {
                LoadingUtils.ShowLoading();
                return;
            }

            _ShowLoadingCoroutine = StartCoroutine(ShowLoadingLater(seconds));
        }

        protected void DismissLoading()
        {
            StopShowLoading();
            LoadingUtils.DismissLoading();
        }

        private IEnumerator ShowLoadingLater(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            _ShowLoadingCoroutine = null;
            LoadingUtils.ShowLoading();
        }

        private void StopShowLoading()
        {
            if (_ShowLoadingCoroutine != null)
            {
                StopCoroutine(_ShowLoadingCoroutine);
                _ShowLoadingCoroutine = null;
            }
        }
    }
}

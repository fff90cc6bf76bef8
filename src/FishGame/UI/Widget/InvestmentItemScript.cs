/*
 * Fills one investment row from an InvestmentEntity and keeps its countdown text current. Init
 * finds child objects by fixed names, picks the container and button to show from the state,
 * formats the total time, starts a CountDownTimer when time is left, and wires the Go and Claim
 * buttons to callbacks from the caller. Update refreshes the countdown about once per second. Once
 * the timer reports time up, it calls the refresh callback so the caller can rebuild the list.
 */
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils.CounterUtils;
using FishGame.UI.Dialog;
using FishGame.Utils.Ad;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Widget
{
    public class InvestmentItemScript : MonoBehaviour
    {
        /// <summary>
        /// Created only when timeLeft is positive; otherwise it stays null, which Update checks.
        /// </summary>
        private CountDownTimer _cdTimer;
        private Text _txtCountDown;

        public void Init(Entity.InvestmentEntity itemEntity, System.Action<int> actionGo,
            System.Action<int, int, double> actionClaim, System.Action refreshListAction)
        {
            this._refreshListAction = refreshListAction;
            // These child names must match the row's hierarchy. A missing child makes Find return
            // null and the GetComponent call throw.
            Text txtName = transform.Find("TextName").GetComponent<Text>();
            Text txtAmount = transform.Find("TextAmount").GetComponent<Text>();
            Image imgIcon = transform.Find("Img").GetComponent<Image>();
            GameObject ContainerAction = transform.Find("ContainerAction").gameObject;
            Text txtTotalTime = ContainerAction.transform.Find("TextTotalTime").GetComponent<Text>();
            Button btnGo = ContainerAction.transform.Find("BtnInvestmentGo").GetComponent<Button>();
            Button btnClaim = ContainerAction.transform.Find("BtnInvestmentClaim").GetComponent<Button>();

            GameObject ContainerDoing = transform.Find("ContainerDoing").gameObject;
            this._txtCountDown = ContainerDoing.transform.Find("TextCountDown").GetComponent<Text>();

            // Both buttons start hidden; only the state branches below show one of them.
            btnGo.gameObject.SetActive(false);
            btnClaim.gameObject.SetActive(false);

            // awardType 2 gets the diamond icon; any other value gets the coin icon.
            imgIcon.sprite = itemEntity.awardType == 2
                ? ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_diamonds")
                : ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_coins");

            // States -1 and 2 show Go, state 0 shows the countdown and state 1 shows Claim. Any
            // other state leaves both containers as they were, with both buttons hidden.
            if (itemEntity.state == -1 || itemEntity.state == 2)
            {
                ContainerAction.SetActive(true);
                ContainerDoing.SetActive(false);

                btnGo.gameObject.SetActive(true);
                btnClaim.gameObject.SetActive(false);
            }
            else if (itemEntity.state == 0)
            {
                ContainerAction.SetActive(false);
                ContainerDoing.SetActive(true);
            }
            else if (itemEntity.state == 1)
            {
                ContainerAction.SetActive(true);
                ContainerDoing.SetActive(false);

                btnGo.gameObject.SetActive(false);
                btnClaim.gameObject.SetActive(true);
            }

            txtName.text = itemEntity.name;
            txtAmount.text = CoinsConvertUtils.TransUnit(itemEntity.awardAmount);

            string timeText = "";
            // Integer division truncates, so 5400 seconds shows as 1 hour and 90 seconds as 1
            // minute.
            if (itemEntity.timeLimit >= 3600)
            {
                timeText = itemEntity.timeLimit / 3600 + "小时";
            }
            else
            {
                timeText = itemEntity.timeLimit / 60 + "分钟";
            }

            txtTotalTime.text = timeText;

            if (itemEntity.timeLeft > 0)
            {
                // Formats whole seconds as minutes:seconds, so 125 gives 02:05 and 3600 gives
                // 60:00.
                this._txtCountDown.text =
                    $"{itemEntity.timeLeft / 60:D2}:{itemEntity.timeLeft % 60:D2}";
                this._cdTimer = new CountDownTimer(itemEntity.timeLeft, false,
                    true);
                this._cdTimer.Start();
            }

            btnGo.GetComponent<Image>().sprite = ResourcesMgr.GetInstance()
                .LoadResource<Sprite>(itemEntity.watchAd ? "UI/Sprite/btn_investment_go_ad" : "UI/Sprite/btn_investment_go");
            // For rows with watchAd set, actionGo runs only in the ad's completion callback; other
            // rows call it at once. Either way the caller receives the entity id.
            EventTriggerListener.Get(btnGo.gameObject).onClick = (m) =>
            {
                if (itemEntity.watchAd)
                {
                    CounterUtils.SendAdActionCounter((int)CounterUtils.FeatureClickType.InvestmentLimit,
                        (int)CounterUtils.AdActionType.AdStartFreeTime);
                    ADShowUtils.Instance.ShowAD(Constant.AppConst.GetJoinTouziADSceneID(),
                        () => { actionGo.Invoke(itemEntity.id); });
                }
                else
                {
                    actionGo.Invoke(itemEntity.id);
                }
            };
            EventTriggerListener.Get(btnClaim.gameObject).onClick = (m) =>
            {
                // Passes the id, award type and amount to the caller.
                actionClaim.Invoke(itemEntity.id, itemEntity.awardType, itemEntity.awardAmount);
            };
        }

        private float _timer;
        private System.Action _refreshListAction;

        void Update()
        {
            // Frame time accumulates so the text updates about once per second instead of every
            // frame.
            _timer += Time.deltaTime;
            if (_timer >= 1)
            {
                // update countdown
                if (this._cdTimer != null && !this._cdTimer.IsTimeUp && null != this._txtCountDown)
                {
                    this._txtCountDown.text =
                        $"{(int) this._cdTimer.CurrentTime / 60:D2}:{(int) this._cdTimer.CurrentTime % 60:D2}";
                }

                // Fires on every one-second tick for as long as IsTimeUp stays true, so the
                // refresh callback can run more than once until the caller replaces this row.
                if (this._cdTimer != null && this._cdTimer.IsTimeUp)
                {
                    this._refreshListAction?.Invoke();
                }

                // Resetting to 0 discards any overshoot past one second.
                _timer = 0;
            }
        }

        private int _time;
    }
}

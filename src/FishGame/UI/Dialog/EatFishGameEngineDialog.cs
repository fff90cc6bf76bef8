/*
 * Offers more engine count for the eat-fish game in return for watching a rewarded ad. InitData
 * shows the current count and stores a success callback. Start wires the close button to record a
 * declined ad and dismiss the dialog, and the OK button to GetEngine. After the ad succeeds, the
 * server is asked to add engine count, and the dialog closes once a response arrives.
 */
using CarGame.Utils.Toast;
using CommonLibrary.Entity;
using CommonLibrary.Http;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using FishGame.UI.Dialog;
using FishGame.Utils;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class EatFishGameEngineDialog : MonoBehaviour
    {
        public Text txtEngine;

        public GameObject btnClose;
        
        public GameObject btnOk;

        /// <summary>
        /// 获取成功回调事件
        /// </summary>
        private System.Action addEngineSuccess;

        void Start()
        {
            SUIFW.EventTriggerListener.Get(btnClose).onClick = (_) =>
            {
                CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.eat_fish_add_engine, CounterUtils.WatchedAdFlag.watched_ad_no);
                CloseDialog();
            };
            SUIFW.EventTriggerListener.Get(btnOk).onClick = (_) =>
            {
                GetEngine();
            };
        }

        /// <summary>
        /// 获取体力值
        /// </summary>
        private void GetEngine()
        {
            // The request is sent only from the ad's success callback. A positive count runs the
            // success callback, and a zero or negative count shows a toast; either way the dialog
            // then closes. A request error shows a network toast and leaves the dialog open for
            // another try.
            ADShowUtils.Instance.ShowAD(AppConst.GetEatFishAddEngineADSceneID(),
                () =>
                {
                    CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.eat_fish_add_engine, CounterUtils.WatchedAdFlag.watched_ad_yes);
                    ApiRepository.Instance.EatFishGameAddEngine(count =>
                        {
                            if (count > 0)
                            {
                                addEngineSuccess.Invoke();
                            }
                            else
                            {
                                ToastManager.GetInstance().CreatToast("今日看视频获取体力次数已用完");
                            }
                            CloseDialog();
                        },
                        (c, m) =>
                        {
                            ToastManager.ShowNetError();
                        });
                }, "");
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="infoEntity"></param>
        /// <param name="addEngineSuccess"></param>
        public void InitData(EatGameEngineInfoEntity infoEntity, System.Action addEngineSuccess)
        {
            // Must run before a successful response arrives, since addEngineSuccess is invoked
            // without a null check. The count is shown over a fixed denominator of 3.
            this.addEngineSuccess = addEngineSuccess;
            txtEngine.text = $"当前体力值{infoEntity.count}/3";
        }

        /// <summary>
        /// 关闭弹窗
        /// </summary>
        private void CloseDialog()
        {
            DialogHelper.Dismiss(gameObject, true);
        }
    }
}

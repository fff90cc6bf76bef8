using System;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using Constant;
using EatFishGame.Utils;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;

namespace DefaultNamespace.EatFishGame.UI.Dialog
{
    /// <summary>
    /// End-of-round reward dialog. OK claims the round's coins and diamonds on the server, the double button
    /// claims twice as much after an ad, close gives them up; either way the registered action runs and the
    /// dialog dismisses itself.
    /// </summary>
    public class GameEndAwardDialog : MonoBehaviour
    {
        public Text txtLevel;

        public Text txtCoins;

        public Text txtDiamonds;

        private double coins;
        private int diamonds;
        private Action onCloseAction;

        /// <summary>
        /// Blocks repeat taps while the claim is running; a failed claim clears it so OK works again.
        /// </summary>
        private bool isRequesting;

        /// <summary>
        /// 初始化奖励数据
        /// </summary>
        /// <param name="coins">本局获得的金币</param>
        /// <param name="diamonds">本局获得的钻石</param>
        /// <param name="level">本局达到的等级</param>
        /// <param name="onCloseAction">弹窗关闭回调</param>
        public void InitData(double coins, int diamonds, int level, Action onCloseAction)
        {
            this.coins = coins;
            this.diamonds = diamonds;
            this.onCloseAction = onCloseAction;
            txtLevel.text = "Lv." + level;
            txtCoins.text = CoinsConvertUtils.TransUnit(coins);
            txtDiamonds.text = diamonds.ToString();
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        public void OnOKBtnClickEvent()
        {
            if (isRequesting)
            {
                return;
            }
            isRequesting = true;
            ClaimReward(1);
        }

        /// <summary>
        /// 双倍领取：看完广告后领取两倍的鱼币和钻石，广告没看完可以再点
        /// </summary>
        public void OnDoubleAwardBtnClickEvent()
        {
            if (isRequesting)
            {
                return;
            }
            isRequesting = true;
            ADShowUtils.Instance.ShowAD(AppConst.GetEatFishDoubleAwardADSceneID(), () => ClaimReward(2),
                () => isRequesting = false, "");
        }

        private void ClaimReward(int multiple)
        {
            ApiRepository.Instance.ClaimEatFishGameReward(coins * multiple, diamonds * multiple,
                s =>
                {
                    // 主页面的鱼币从本地读取
                    PlayerPrefsUtils.UpdateTotalCoins(PlayerPrefsUtils.GetTotalCoins() + coins * multiple);
                    onCloseAction?.Invoke();
                    DismissDialog();
                },
                (c, m) =>
                {
                    isRequesting = false;
                    ToastManager.ShowNetError();
                });
        }

        /// <summary>
        /// 放弃奖励
        /// </summary>
        public void OnCloseBtnClickEvent()
        {
            onCloseAction?.Invoke();
            DismissDialog();
        }

        private void DismissDialog()
        {
            DialogHelper.DismissDialog(gameObject, true);
        }
    }
}

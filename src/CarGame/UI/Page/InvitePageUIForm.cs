/*
 * Shows the player's invite code, invited-user count and invite reward, and lets the player copy
 * or share the code. OnEnable fetches these values unless checkFastDouble flags a quick repeat.
 * The reply stores the code in inviteCode, which both CopyCode and GetShareText read. Invite opens
 * shareDialog, and each share path sends the text, records a share counter and closes the dialog.
 */
using UnityEngine;
using SUIFW;
using CommonLibrary.Entity;
using CommonLibrary.Http;
using CarGame.Utils.Toast;
using CommonLibrary.Utils.LoginUtils;
using CommonLibrary.Utils.CounterUtils;
using UnityEngine.UI;

namespace CarGame.UI.Page
{
    public class InvitePageUIForm : BaseUIForm
    {
        /// <summary>
        /// Starts empty, so CopyCode does nothing until a reply fills it. Until then the share text
        /// carries an empty code.
        /// </summary>
        private string inviteCode = "";
        public Text myCode;
        public Text invitePeopleAmount;
        public Text inviteIncome;
        public GameObject shareDialog;
        public void ClosePage()
        {
            CloseUIForm();
        }
        /// <summary>
        /// Copies through GUIUtility.systemCopyBuffer and confirms with a toast. Nothing happens
        /// while no code has arrived.
        /// </summary>
        public void CopyCode()
        {
            if (string.IsNullOrEmpty(inviteCode))
            {
                return;
            }
            //复制到剪切板  
            GUIUtility.systemCopyBuffer = inviteCode;
            ToastManager.GetInstance().CreatToast("复制成功");
        }
        public void Invite()
        {
            shareDialog.SetActive(true);
        }
        void Awake()
        {
        }
        public string GetShareText()
        { 
            return "轻松挂机，养鱼升级也能赚金币，你的好友邀请你来参观他的鱼塘。邀请码："+ inviteCode+ ",点击下载！https://cdn.example/game/apk/fixedmergefish.apk";
        }
        public void ShareWithWeChat()
        {
            WeChatSDKManager.Instance.ShareWithWeChat(GetShareText());
            // Sends 2 here and 1 in ShareWithWeChatQuan, which lets the counter tell the two share
            // paths apart.
            CounterUtils.SendShareCounter(2);
            shareDialog.SetActive(false);
        }
        public void ShareWithWeChatQuan()
        {
            // This path passes an image address along with the share text.
            WeChatSDKManager.Instance.ShareWithWeChatQuan(GetShareText(), "https://cdn.example/game/images/fixed_merge_fish_share_image.png");
            CounterUtils.SendShareCounter(1);
            shareDialog.SetActive(false);
        }
        public void CloseShareDialog()
        {
            shareDialog.SetActive(false);
        }
        public void OpenInviteDetailsPage()
        {
            OpenUIForm("InviteDetailsPageUIForm");
        }
        void OnEnable()
        {
            if (checkFastDouble())
            {//防止双击
                return;
            }
            RequestInviteInfo();
        }
        void RequestInviteInfo()
        {
            ApiRepository.Instance.MyInviteInfo((data) =>
            {
                // Only a non-null reply updates the fields. A failed or empty reply keeps the
                // previous values, including the code used for copy and share; a failed one shows
                // the network error.
                if (data != null)
                {
                    inviteCode = data.inviteCode;
                    myCode.text = data.inviteCode;
                    invitePeopleAmount.text = data.validUserNum.ToString();
                    inviteIncome.text = data.inviteAward.ToString();
                }
            }, (c, m) =>
            {
                ToastManager.ShowNetError();
            });
        }
    }
}

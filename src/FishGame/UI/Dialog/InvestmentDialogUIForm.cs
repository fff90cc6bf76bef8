/*
 * Shows a list of investments fetched from the server, with one item per entry under gridContent,
 * and lets the player join or claim them. Each enable rebuilds the list through RequestList. Every
 * item gets RequestGo, RequestClaim and RequestList as callbacks, and each successful join or
 * claim calls RequestList again, so the rows follow the server's latest state. dataList mirrors
 * the last fetched entries, and RequestGo checks it before allowing a new join.
 */
using System;
using System.Collections.Generic;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using FishGame.Entity;
using FishGame.Manager;
using FishGame.UI.Widget;
using FishGame.Utils;
using UnityEngine;

namespace FishGame.UI.Dialog
{
    /// <summary>
    /// 投资dialog
    /// </summary>
    public class InvestmentDialogUIForm : SUIFW.BaseUIForm
    {
        public Transform gridContent;
        public GameObject itemPrefab;
        
        /// <summary>
        /// Cleared at the start of each RequestList and refilled only on a non-empty response.
        /// After a failed or empty fetch it stays empty, and RequestGo returns early.
        /// </summary>
        private List<InvestmentEntity> dataList = new List<InvestmentEntity>();

        public void CloseDialog()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            gameObject.SetActive(false);
            Message.MessageManager.SendShowingAutoCombineTexiao(true);
        }

        private void OnEnable()
        {
            // When the base form's checkFastDouble reports a repeated open, the sound, the message
            // and the fetch are all skipped.
            if (checkFastDouble())
            {
                return;
            }
            
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            Message.MessageManager.SendShowingAutoCombineTexiao(false);
            RequestList();
        }

        private void RequestList()
        {
            // The child count is read once up front. DestroyImmediate removes the child at once,
            // so index 0 names the next remaining child on each pass.
            for (var i = gridContent.childCount; i > 0 ; i--)
            {
                DestroyImmediate(gridContent.GetChild(0).gameObject);
            }
            dataList.Clear();
            
            ApiRepository.Instance.GetInvestmentList(data =>
            {
                if (data == null || data.Count <= 0) return;
                dataList.AddRange(data);
                foreach (var entity in data)
                {
                    var item = Instantiate(itemPrefab, gridContent.position, Quaternion.identity);
                    item.transform.SetParent(gridContent);
                    item.transform.localScale = Vector3.one;
                    item.AddComponent<InvestmentItemScript>();
                    // The item calls back into this form: RequestGo to join, RequestClaim to
                    // collect and RequestList to refresh.
                    item.GetComponent<InvestmentItemScript>()?.Init(entity, RequestGo, RequestClaim, RequestList);
                }
            }, (c, m) =>
            {
                var errorDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.HttpErrorDialog);
                if (errorDialog != null)
                {
                    // On failure, the error dialog's OK button dismisses it and retries the whole
                    // fetch.
                    errorDialog.GetComponent<HttpErrorDialog>().AddOnOKBtnClickAction(delegate
                    {
                        DialogHelper.Dismiss(errorDialog, true);
                        RequestList();
                    });
                }
            });
        }
        
        private void RequestClaim(int id, int type, double amount)
        {
            LoadingUtils.ShowLoading();
            ApiRepository.Instance.ClaimInvestment(id.ToString(), s =>
            {
                LoadingUtils.DismissLoading();
                // Type 1 and any unrecognised type give 1, and type 2 gives 2. For example, type 2
                // with amount 50 sends a refresh of currency 2 by 50.
                var rewardType = 1;
                if (type == 1) // 鱼币
                {
                    rewardType = 1;
                } else if (type == 2) // 钻石
                {
                    rewardType = 2;
                }
                Message.MessageManager.SendRefreshMainPageCurrencyMsg(rewardType, amount, true);
                Message.MessageManager.SendCheckTaskState();
                RequestList();
            }, (c, m) =>
            {
                LoadingUtils.DismissLoading();
                ToastManager.ShowNetError();
            });
        }
        
        private void RequestGo(int id)
        {
            // Joining is refused while any fetched entry is in state 0 or 1, whatever id was
            // passed. Only after that check is the join request sent, and a success reloads the
            // list.
            if (dataList.Count <= 0) return;
            var processing = false;
            for (var i = 0; i < dataList.Count; i++)
            {
                var entity = dataList[i];
                if (entity.state == 0 || entity.state == 1)
                {
                    processing = true;
                    break;
                }
            }

            if (processing)
            {
                ToastManager.GetInstance().CreatToast("同一时间只能参与一项投资");
                return;
            }
            
            LoadingUtils.ShowLoading();
            ApiRepository.Instance.JoinInvestment(id.ToString(), s =>
            {
                LoadingUtils.DismissLoading();
                RequestList();
            }, (c, m) =>
            {
                LoadingUtils.DismissLoading();
                ToastManager.ShowNetError();
            });
        }
        
    }
    

}

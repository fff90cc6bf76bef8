/*
 * Shows the player's invite history as a list that is rebuilt on every enable. OnEnable skips the
 * reload when checkFastDouble flags a quick repeat. Otherwise RequestInviteHistoryList clears the
 * layout, asks ApiRepository for the first page, and creates one prefab row per entry inside the
 * reply callback. Each row's avatar comes from a separate WebManager request, so the image appears
 * after the row is already on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;
using CommonLibrary.Http;
using CommonLibrary.Entity;
using CommonLibrary;

namespace CarGame.UI.Page
{
    public class InviteDetailsPageUIForm : BaseUIForm
    {
        /// <summary>
        /// Row template. Each row looks up its children by name: TextName, TextTime, TextState
        /// (with ImgWarring under it) and Avatar.
        /// </summary>
        public GameObject inviteHistoryItemPrefab;
        public Transform inviteHistoryGradLayout;
        public GameObject inviteHistoryEmptyView;
        public ScrollRect historyScroll;
        public void ClosePage()
        {
            CloseUIForm();
        }
        void OnEnable()
        {
            if (checkFastDouble())
            {//防止双击
                return;
            }
            RequestInviteHistoryList();
        }
        void RequestInviteHistoryList()
        {
            // A vertical ScrollRect is at the top when its normalized position is 1, so each
            // reload starts the list from the top.
            historyScroll.verticalNormalizedPosition = 1; 
            int childCount = inviteHistoryGradLayout.childCount;
            // Child 0 is removed each time because DestroyImmediate takes it out at once and the
            // next child moves into index 0. The count is read before the loop for the same
            // reason.
            for (int i = 0; i < childCount; i++)
            {
                DestroyImmediate(inviteHistoryGradLayout.GetChild(0).gameObject);
            }
            // Only the first 50 entries are requested. A failed request shows the network error
            // and leaves the list cleared and the empty view as it was.
            ApiRepository.Instance.InviteHistoryList(1, 50, (data) =>
            {
                if (data?.list != null && data.list.Count > 0)
                {
                    inviteHistoryEmptyView.SetActive(false);
                    for (int i = 0; i < data.list.Count; i++)
                    {
                        var item = data.list[i];
                        // SetParent keeps the world position by default, so the row starts at the
                        // layout's position until the layout moves it.
                        GameObject inviteHistoryItem = Instantiate(inviteHistoryItemPrefab, inviteHistoryGradLayout.position, Quaternion.identity);
                        inviteHistoryItem.transform.SetParent(inviteHistoryGradLayout);
                        Text name = inviteHistoryItem.transform.Find("TextName").GetComponent<Text>();
                        Text time = inviteHistoryItem.transform.Find("TextTime").GetComponent<Text>();
                        Text state = inviteHistoryItem.transform.Find("TextState").GetComponent<Text>();
                        RawImage avatar = inviteHistoryItem.transform.Find("Avatar").GetComponent<RawImage>();
                        Image warning = state.transform.Find("ImgWarring").GetComponent<Image>();
                        // The warning is hidden first, so a status outside 0 to 3 shows no icon
                        // and keeps the prefab's state text.
                        warning.gameObject.SetActive(false);
                        name.text = item.name;
                        time.text = item.inviteTime;
                        // The closure captures this row's own RawImage, so each texture reply
                        // fills the row it was requested for.
                        WebManager._instance.RequestTexture(item.avatar, (texture) =>
                        {
                            avatar.texture = texture;
                        });
                        // Statuses 0 and 1 show the same text with the warning. Status 2 shows a
                        // different text with the warning. Only status 3 hides the warning.
                        if (item.inviteStatus == 0)
                        {
                            state.text = "未到5级";
                            warning.gameObject.SetActive(true);
                        }
                        else if (item.inviteStatus == 1)
                        {
                            state.text = "未到5级";
                            warning.gameObject.SetActive(true);
                        }
                        else if (item.inviteStatus == 2)
                        {
                            state.text = "未实名认证";
                            warning.gameObject.SetActive(true);
                        }
                        else if (item.inviteStatus == 3)
                        {
                            state.text = "邀请成功";
                            warning.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // The empty view is shown only when a successful reply has a null or empty
                    // list.
                    inviteHistoryEmptyView.SetActive(true);
                }
            }, (c, m) =>
            {
                CarGame.Utils.Toast.ToastManager.ShowNetError();
            });
        }
    }
}

/*
 * Fills two tabbed lists of invited users, an invite record and an invite earnings list, each from
 * its own server request. Each refresh hides the tab's old rows, shows an empty panel for an empty
 * list, and sizes the ScrollRect content from the entry count. It then fills rows by index,
 * reusing existing children and instantiating a prefab for the rest. Avatars load asynchronously,
 * and a per-tab refresh counter keeps late textures off rows that a newer refresh has taken over.
 * The Close button hides the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;

public class InviteInfo : MonoBehaviour
{    
    /// <summary>
    /// Parents of each tab's row objects. Each must sit inside a ScrollRect, which both update
    /// methods reach with GetComponentInParent.
    /// </summary>
    public GameObject inviteRecord_content;
    public GameObject inviteEarn_content;

    /// <summary>
    /// Row prefabs, instantiated only when a list has more entries than the tab already has
    /// children.
    /// </summary>
    public GameObject inviteRecordInfoItem;
    public GameObject inviteEarnInfoItem;

    // Counts each tab's refreshes, so an avatar that arrives after a newer refresh is dropped.
    private int recordRefreshCount;
    private int earnRefreshCount;

    void Awake()
    {
        transform.Find("TopPanel").transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
    }

    /// <summary>
    /// Takes an on/off flag. False returns at once with no request, so only turning the tab on
    /// refreshes it.
    /// </summary>
    public void UpdateInviteRecordPanel(bool isOn)
    {
        if (!isOn)
        {
            return;
        }

        //page, pageSize, onRequestCompleteCallBack, onRequestFailedCallBack
        ApiRepository.Instance.InviteRecord(1, 50, onRequestCompleteCallBack : (data) =>
        {
            if (data == null) return;
            // A null answer returns before the count rises, so avatars still pending from the
            // previous refresh keep applying.
            var refreshCount = ++recordRefreshCount;
            // The old rows are hidden first; the rows of the new list are shown again below.
            for (var i = 0; i < inviteRecord_content.transform.childCount; ++i)
            {
                inviteRecord_content.transform.GetChild(i).gameObject.SetActive(false);
            }
            // An empty list shows the empty panel and no rows.
            if (data.list.Count == 0)
            {
                transform.Find("DownPanel").transform.Find("InviteRecordPanel").transform.Find("EmptyPanel").gameObject.SetActive(true);
                return;
            }
            transform.Find("DownPanel").transform.Find("InviteRecordPanel").transform.Find("EmptyPanel").gameObject.SetActive(false);

            // The scroll goes back to the top, and the extra height from the previous refresh is
            // cleared before the height is measured below.
            inviteRecord_content.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1;
            inviteRecord_content.GetComponentInParent<ScrollRect>().content.sizeDelta = new Vector2(0f, 0f);

            var existingCount = inviteRecord_content.transform.childCount;
            
            // This is the number of rows that fit without scrolling, at 133 units per row. For
            // example, content 700 units high gives (int)(700/133) = 5.
            var _showCount = (int)(inviteRecord_content.GetComponentInParent<ScrollRect>().content.rect.height / 133f);


            var _dataCount = data.list.Count;
            // With 12 entries and 5 fitting, scrolling turns on and the content grows by
            // (12-5)*131 = 917 units. With 5 or fewer, the ScrollRect is disabled so the list
            // cannot move.
            if (_dataCount > _showCount) // 可滚动
            {
                inviteRecord_content.GetComponentInParent<ScrollRect>().enabled = true;
                inviteRecord_content.GetComponentInParent<ScrollRect>().content.sizeDelta = new Vector2(0f, (_dataCount - _showCount) * 131);
            }
            else
            {
                inviteRecord_content.GetComponentInParent<ScrollRect>().enabled = false;
            }

            for (var i = 0; i < _dataCount; ++i)
            {
                RawImage headIcon_img = null;
                Text name_txt = null;
                Text inviteTime_txt = null;
                Text inviteState_txt = null;
                GameObject inviteState_img = null;

                // Existing children are reused by index and only the shortfall is instantiated.
                // The content therefore never loses row objects; those beyond the list stay hidden.
                if (i <= existingCount - 1)
                {
                    GameObject infoItem = inviteRecord_content.transform.GetChild(i).gameObject;
                    infoItem.SetActive(true);
                    headIcon_img = infoItem.GetComponentInChildren<RawImage>();
                    name_txt = infoItem.transform.Find("Name_txt").GetComponent<Text>();
                    inviteTime_txt = infoItem.transform.Find("InviteTime_txt").GetComponent<Text>();
                    inviteState_txt = infoItem.transform.Find("InviteState_txt").GetComponent<Text>();
                    // The state icon is the first child of the state text object.
                    inviteState_img = inviteState_txt.transform.GetChild(0).gameObject;
                } 
                else
                {
                    GameObject infoItem = Instantiate(inviteRecordInfoItem, inviteRecord_content.transform);
                    headIcon_img = infoItem.GetComponentInChildren<RawImage>();
                    name_txt = infoItem.transform.Find("Name_txt").GetComponent<Text>();
                    inviteTime_txt = infoItem.transform.Find("InviteTime_txt").GetComponent<Text>();
                    inviteState_txt = infoItem.transform.Find("InviteState_txt").GetComponent<Text>();
                    inviteState_img = inviteState_txt.transform.GetChild(0).gameObject;
                }

                // The avatar loads asynchronously. The callback captures this row's image, and a
                // texture that arrives after a newer refresh is dropped.
                WebManager._instance.RequestTexture(data.list[i].avatar, texture => {if (refreshCount == recordRefreshCount) headIcon_img.texture = texture;});
                name_txt.text = Utility.AddEllipsis(data.list[i].name);
                inviteTime_txt.text = data.list[i].inviteTime;
                // Statuses 0 to 2 show a pending text and place the icon at x = -100 in the text's
                // local space. Status 3 hides the icon. Any other value leaves the text and icon
                // as the reused row or the prefab had them.
                if (data.list[i].inviteStatus == 0)
                {
                    inviteState_txt.text = "未完成一次捞鱼";
                    inviteState_img.transform.localPosition = new Vector3(-100, 0);
                    inviteState_img.SetActive(true);
                }
                else if (data.list[i].inviteStatus == 1)
                {
                    inviteState_txt.text = "未完成一次捞鱼";
                    inviteState_img.transform.localPosition = new Vector3(-100, 0);
                    inviteState_img.SetActive(true);
                }
                else if (data.list[i].inviteStatus == 2)
                {
                    inviteState_txt.text = "未实名认证";
                    inviteState_img.transform.localPosition = new Vector3(-100, 0);
                    inviteState_img.SetActive(true);
                }
                else if (data.list[i].inviteStatus == 3)
                {
                    inviteState_txt.text = "邀请成功";
                    inviteState_img.SetActive(false);
                }

                // Only the last row keeps the Sign marker, set after the loop.
                inviteRecord_content.transform.GetChild(i).transform.Find("Sign").gameObject.SetActive(false);
            }

            // The empty case returned earlier, so _dataCount - 1 is a valid child index. For
            // example, 3 entries turn Sign on for child 2.
            inviteRecord_content.transform.GetChild(_dataCount - 1).transform.Find("Sign").gameObject.SetActive(true);
        },
        onRequestFailedCallBack : (code, message) => 
            {
            });
    }
    /// <summary>
    /// Follows the same flow as UpdateInviteRecordPanel, with this tab's own empty panel, counter,
    /// content and prefab. Each row shows the name, level and award total.
    /// </summary>
    public void UpdateInviteEarnPanel(bool isOn)
    {
        if (!isOn)
        {
            return;
        }

        //page, pageSize, onRequestCompleteCallBack, onRequestFailedCallBack
        ApiRepository.Instance.InviteEarn(1, 50, onRequestCompleteCallBack : (data) =>
        {
            if (data == null) return;
            // Bumped only after a non-null answer; avatar callbacks compare against it exactly as
            // on the record tab.
            var refreshCount = ++earnRefreshCount;
            for (var i = 0; i < inviteEarn_content.transform.childCount; ++i)
            {
                inviteEarn_content.transform.GetChild(i).gameObject.SetActive(false);
            }
            if (data.list.Count == 0)
            {
                transform.Find("DownPanel").transform.Find("InviteEarnPanel").transform.Find("EmptyPanel").gameObject.SetActive(true);
                return;
            }
            transform.Find("DownPanel").transform.Find("InviteEarnPanel").transform.Find("EmptyPanel").gameObject.SetActive(false);

            inviteEarn_content.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1;
            inviteEarn_content.GetComponentInParent<ScrollRect>().content.sizeDelta = new Vector2(0f, 0f);
            var _showCount = (int)(inviteEarn_content.GetComponentInParent<ScrollRect>().content.rect.height / 133f);
            var existingCount = inviteEarn_content.transform.childCount;
            var _dataCount = data.list.Count;
            if (_dataCount > _showCount) // 可滚动
            {
                inviteEarn_content.GetComponentInParent<ScrollRect>().enabled = true;
                // Uses the same sizing as the record tab. For example, 8 entries with 5 fitting
                // add (8-5)*131 = 393 units.
                inviteEarn_content.GetComponentInParent<ScrollRect>().content.sizeDelta = new Vector2(0f, (_dataCount - _showCount) * 131);
            }
            else
            {
                inviteEarn_content.GetComponentInParent<ScrollRect>().enabled = false;
            }

            for (var i = 0; i < _dataCount; ++i)
            {
                RawImage headIcon_img = null;
                Text name_txt = null;
                Text grade_txt = null;
                Text earn_txt = null;

                if (i <= existingCount - 1)
                {
                    GameObject infoItem = inviteEarn_content.transform.GetChild(i).gameObject;
                    infoItem.SetActive(true);
                    headIcon_img = infoItem.GetComponentInChildren<RawImage>();
                    name_txt = infoItem.transform.Find("Name_txt").GetComponent<Text>();
                    grade_txt = infoItem.transform.Find("Grade_txt").GetComponent<Text>();
                    earn_txt = infoItem.transform.Find("Earn_txt").GetComponent<Text>();
                }
                else
                {
                    GameObject infoItem = Instantiate(inviteEarnInfoItem, inviteEarn_content.transform);
                    headIcon_img = infoItem.GetComponentInChildren<RawImage>();
                    name_txt = infoItem.transform.Find("Name_txt").GetComponent<Text>();
                    grade_txt = infoItem.transform.Find("Grade_txt").GetComponent<Text>();
                    earn_txt = infoItem.transform.Find("Earn_txt").GetComponent<Text>();
                }

                WebManager._instance.RequestTexture(data.list[i].avatar, texture => {if (refreshCount == earnRefreshCount) headIcon_img.texture = texture;});
                name_txt.text = Utility.AddEllipsis(data.list[i].name);
                // A level of 7 shows as "Lv.7", and the award total is prefixed with a plus sign.
                grade_txt.text = string.Format("Lv.{0}", data.list[i].levelNum);
                earn_txt.text = string.Format("+{0} 钻石", data.list[i].awardTotal);
                inviteEarn_content.transform.GetChild(i).transform.Find("Sign").gameObject.SetActive(false);
            }

            // The list is non-empty here, so the last filled row always exists.
            inviteEarn_content.transform.GetChild(_dataCount - 1).transform.Find("Sign").gameObject.SetActive(true);
        },
        onRequestFailedCallBack : (code, message) => 
            {
            });
    }

    /// <summary>
    /// Plays the click sound only when the flag is true, so an off event stays silent.
    /// </summary>
    public void PlayClickAudio(bool isOn)
    {
        if (isOn)
        {
            SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        }
    }

    /// <summary>
    /// Closing only deactivates the panel. Built rows and both refresh counters stay for the next
    /// time it opens.
    /// </summary>
    void OnCloseButtonDown() 
    {
        gameObject.SetActive(false);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}

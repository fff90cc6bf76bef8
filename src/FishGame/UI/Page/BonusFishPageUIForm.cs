/*
 * Runs the bonus fish page: header figures come from the platform revenue request, and a ranking
 * list is shown ten rows per page over the fixed rows under listGradLayout. Each enable scrolls
 * both views to the top, starts the revenue request, resets to page 1, redraws from whatever
 * rankListData held before, and then asks for a fresh ranking. The ranking callback, the page
 * buttons and the avatar callbacks all share currentPage and rankListData. Every redraw goes
 * through setCurrentPage for the label and SetRankListData for the rows. A separate pool of prefab
 * items under taskGradLayout, ten of them made in Awake, serves the today list.
 */
using System;
using System.Collections.Generic;
using CommonLibrary.Entity;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using System.Linq;
using System.Timers;
using FishGame.Manager;
using DG.Tweening;
using GameUtils;
using CarGame.Utils;

namespace FishGame.UI.Page
{
    public class BonusFishPageUIForm : BaseUIForm
    {
        public GameObject taskItemPrefab;
        public Transform taskGradLayout;
        public ScrollRect scrollParent;
        public ScrollRect scrollChild;
        public Text textYesterdayIncome;
        public Text textBonusCarTotal;
        public Text textTodayBonusCar;
        public Text textTodayBonusCarSurplus;
        public Text textAdYesterdayIncome;
        public Text texAdTotalIncome;
        public GameObject tipsDialog;
        public Transform listGradLayout;
        public Text textCurrentPage;

        /// <summary>
        /// Pool of task rows; entries are reused across updates and only hidden, never destroyed.
        /// </summary>
        private readonly List<GameObject> _taskItemList = new List<GameObject>();

        /// <summary>
        /// One-based page shown in the ranking; the next button and the clamp in RequestRankList
        /// keep it at or below the page count.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Last ranking received; it survives disable, so the next open can draw it before the new
        /// request returns.
        /// </summary>
        private List<RankListItem> rankListData = new List<RankListItem>();

        public void ShowTipsDialog()
        {
            tipsDialog.SetActive(true);
        }

        public void HideTipsDialog()
        {
            tipsDialog.SetActive(false);
        }

        public void ClosePage()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            CloseUIForm();
        }

        void OnEnable()
        {
            if (checkFastDouble())
            {
                return;
            }

            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            scrollParent.verticalNormalizedPosition = 1;
            scrollChild.verticalNormalizedPosition = 1;
            // The revenue and ranking requests are asynchronous, so the page first draws the
            // cached ranking, or leaves the rows as they were if the cache is empty.
            RequestBaseInfo();
            currentPage = 1;
            // With an empty cache the label reads 1/0, since zero rows give a page count of 0.
            setCurrentPage(currentPage);
            SetRankListData(rankListData);
            RequestRankList();
        }

        private void RequestBaseInfo()
        {
            // A failure is ignored, so the header keeps its previous texts.
            ApiRepository.Instance.GetPlatformRevenue((BonusCarBaseInfo data) =>
            {
                //单次昨日收益
                textYesterdayIncome.text = StringUtils.FormatDouble2(data.yesterdayEarnings) + "<size=42>元</size>";
                //鱼池总鱼数量
                textBonusCarTotal.text = data.totalNetwork + "";
                //今日产出鱼数量
                textTodayBonusCar.text = data.outputToday + "";
                //今日剩余产出鱼数量
                textTodayBonusCarSurplus.text = data.todayWithOutput + "";
                //昨日用鱼钱分红
                textAdYesterdayIncome.text = data.totalRevenueYesterday + "";
                //历史用鱼钱分红
                texAdTotalIncome.text = data.historicalTotalRevenue + "";
            }, (c, m) => { });
        }

        private void Awake()
        {
            // The pool is built once per component instance, before the first OnEnable.
            InitTaskListItem();
        }

        private void InitTaskListItem()
        {
            _taskItemList.Clear();
            for (int i = 0; i < 10; i++)
            {
                GameObject obj = Instantiate(taskItemPrefab, taskGradLayout.position, Quaternion.identity);
                obj.transform.SetParent(taskGradLayout.transform);
                obj.SetActive(false);
                _taskItemList.Add(obj);
            }
        }

        private void RequestList()
        {
            ApiRepository.Instance.TodayBonusCarList((data) =>
            {
                // An empty reply changes nothing, so rows from an earlier update stay visible.
                if (data.Count > 0)
                {
                    OnTaskListUpdate(data);
                }
            }, (code, msg) => { });
        }

        void OnTaskListUpdate(List<TodayBonusCarListEntity> taskList)
        {
            var difCount = Math.Abs(taskList.Count - _taskItemList.Count);
            if (difCount > 0)
            {
                for (int i = 0; i < difCount; i++)
                {
                    GameObject obj = Instantiate(taskItemPrefab, taskGradLayout.position, Quaternion.identity);
                    obj.transform.SetParent(taskGradLayout.transform);
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    obj.SetActive(false);
                    _taskItemList.Add(obj);
                }
            }

            // Pool entries past the reply's length are hidden, counting down from the end of the
            // pool to index taskList.Count.
            if (_taskItemList.Count > taskList.Count)
            {
                for (var i = _taskItemList.Count; i > taskList.Count; i--)
                {
                    _taskItemList[i - 1].SetActive(false);
                }
            }

            // Each of the first taskList.Count pool items gets a name, a time and an avatar; the
            // avatar arrives later through WebManager and is set on the row it was requested for.
            for (var i = 0; i < taskList.Count; i++)
            {
                TodayBonusCarListEntity itemData = taskList[i];
                GameObject curTaskItem = _taskItemList[i];
                curTaskItem.transform.Find("TextName").GetComponent<Text>().text = itemData.name;
                curTaskItem.transform.Find("TextTime").GetComponent<Text>().text = itemData.operateTime;
                RawImage avatar = curTaskItem.transform.Find("Avatar").GetComponent<RawImage>();
                WebManager._instance.RequestTexture(itemData.avatar, (Texture2D img) =>
                {
                    avatar.texture = img;
                });
                curTaskItem.SetActive(true);
            }
        }

        private void RequestRankList()
        {
            ApiRepository.Instance.RankList((RankListEntityData data) =>
            {
                // A null reply, or a null or empty list, keeps the previous ranking and page.
                if (data == null)
                {
                    return;
                }
                if ((data.rankList != null) && data.rankList.Count > 0)
                {
                    rankListData.Clear();
                    rankListData.AddRange(data.rankList);
                    // The current page is clamped to the last page, as a shorter new list can end
                    // before it.
                    currentPage = Math.Min(currentPage, getTotalPageCount(rankListData.Count()));
                    setCurrentPage(currentPage);
                    SetRankListData(rankListData);
                }
            }, (code, msg) => { });
        }

        public void setNextPage()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            // Next moves only while currentPage is below the page count, e.g. 25 rows give 3
            // pages, so page 3 is the last.
            if (rankListData != null && currentPage < getTotalPageCount(rankListData.Count()))
            {
                currentPage++;
                setCurrentPage(currentPage);
                SetRankListData(rankListData);
            }
        }

        public void setPrePage()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            // Previous stops at page 1; the sound plays even when the page does not change.
            if (currentPage > 1 && rankListData != null)
            {
                currentPage--;
                setCurrentPage(currentPage);
                SetRankListData(rankListData);
            }
        }

        void setCurrentPage(int currentPage)
        {
            // E.g. 25 rows on page 2 read 2/3.
            textCurrentPage.text = currentPage + "/" + getTotalPageCount(rankListData.Count());
        }

        int getTotalPageCount(int count)
        {
            // Rounds up so a partial last page counts: 25 rows give ceil(2.5) = 3, 30 rows give 3,
            // and 0 rows give 0.
            var totalPage = Math.Ceiling((double)count / 10);
            return (int)totalPage;
        }

        void SetRankListData(List<RankListItem> dataRankList)
        {
            if (dataRankList == null || dataRankList.Count() <= 0)
            {
                return;
            }

            int totalPage = getTotalPageCount(dataRankList.Count());
            // remainderCount is the row count on the last page: 25 rows leave 5, while 30 rows
            // give remainder 0 and so a full 10.
            int remainder = dataRankList.Count() % 10;
            int remainderCount = remainder == 0 ? 10 : remainder;
            List<RankListItem> currentList = new List<RankListItem>();
            currentList.Clear();
            // The last page is checked first; a middle page beyond 5 takes its ten rows by its
            // page number.
            if (currentPage == totalPage)
            {
                // E.g. 25 rows on page 3: Skip(20).Take(5) yields ranks 21 to 25.
                currentList.AddRange(dataRankList.Skip((currentPage - 1) * 10).Take(remainderCount));
            }
            else if (currentPage == 1)
            {
                // The fixed skips for pages 1 to 5 equal (currentPage - 1) * 10 as well.
                currentList.AddRange(dataRankList.Take(10));
            }
            else if (currentPage == 2)
            {
                currentList.AddRange(dataRankList.Skip(10).Take(10));
            }
            else if (currentPage == 3)
            {
                currentList.AddRange(dataRankList.Skip(20).Take(10));
            }
            else if (currentPage == 4)
            {
                currentList.AddRange(dataRankList.Skip(30).Take(10));
            }
            else if (currentPage == 5)
            {
                currentList.AddRange(dataRankList.Skip(40).Take(10));
            }
            else
            {
                currentList.AddRange(dataRankList.Skip((currentPage - 1) * 10).Take(10));
            }

            // Rows are the existing children of listGradLayout and none are created, so a page
            // shows at most childCount rows and unused children are hidden.
            for (var i = 0; i < listGradLayout.childCount; i++)
            {
                if (i >= listGradLayout.childCount)
                {
                    break;
                }

                if (i < currentList.Count)
                {
                    listGradLayout.GetChild(i).gameObject.SetActive(true);
                    var itemData = currentList[i];
                    // Child nodes are looked up by the names TextName, TextLevel, TextNumber and
                    // Avatar, so the row objects must carry those names.
                    UnityHelper.FindTheChildNode(listGradLayout.GetChild(i).gameObject, "TextName")
                        .GetComponent<Text>().text =
                        itemData.name;
                    // itemData.level indexes fishName directly and must lie inside that table.
                    UnityHelper.FindTheChildNode(listGradLayout.GetChild(i).gameObject, "TextLevel")
                        .GetComponent<Text>().text =
                        "Lv." + itemData.level + " " + Constant.AppConst.fishName[itemData.level];
                    // Offset turning row index into overall rank, e.g. page 3 row 0 is rank 21;
                    // pages past 5 go on ten a page.
                    var rankOffset = 0;
                    if (currentPage == 1)
                    {
                        rankOffset = 0;
                    }
                    else if (currentPage == 2)
                    {
                        rankOffset = 10;
                    }
                    else if (currentPage == 3)
                    {
                        rankOffset = 20;
                    }
                    else if (currentPage == 4)
                    {
                        rankOffset = 30;
                    }
                    else if (currentPage == 5)
                    {
                        rankOffset = 40;
                    }
                    else
                    {
                        rankOffset = (currentPage - 1) * 10;
                    }

                    // E.g. page 2, row 4: 10 + 4 + 1 gives rank 15.
                    UnityHelper.FindTheChildNode(listGradLayout.GetChild(i).gameObject, "TextNumber")
                        .GetComponent<Text>().text = (rankOffset + i + 1).ToString();

                    RawImage avatar = UnityHelper.FindTheChildNode(listGradLayout.GetChild(i).gameObject, "Avatar")
                        .GetComponent<RawImage>();
                    // A late avatar from a page left since is dropped, so it cannot land on a row
                    // now showing another player.
                    var page = currentPage;
                    WebManager._instance.RequestTexture(itemData.avatar, (Texture2D texture) =>
                    {
                        // A null texture also leaves the old avatar in place.
                        if (texture != null && page == currentPage)
                        {
                            avatar.texture = texture;
                        }
                    });
                }
                else
                {
                    // Children past the page's rows are hidden, e.g. 5 of 10 on a last page of 25
                    // rows.
                    listGradLayout.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }
}

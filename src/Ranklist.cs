/*
 * Shows the leaderboard ten entries per page. Every OnEnable fetches ApiRepository.Ranklist,
 * stores the result in rankData, works out the page count, shows page 1 and fills the player's own
 * row. The page buttons move nowPage within 1 to totalPage and redraw ten pooled rows that are
 * created once and reused. Each row shows a medal sprite for ranks 1 to 3 or a number otherwise,
 * plus the name, a level label and an avatar loaded through WebManager.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;

public class Ranklist : MonoBehaviour
{
    public GameObject ranklistItem;
    public Sprite[] rank_sprite;

    private int nowPage;
    private int totalPage;
    private int totalAmount;
    /// <summary>
    /// Set by each response. The page buttons cannot redraw before it exists, because totalPage
    /// starts at 0 and both clamps then return early.
    /// </summary>
    private RanklistData rankData;

    private GameObject myRankItem;
    private Text page_txt;


    void Awake()
    {
        page_txt = transform.Find("DownPanel").transform.Find("DownPanel").GetComponentInChildren<Text>();
        myRankItem = transform.Find("DownPanel").transform.Find("Panel2").transform.Find("MyRankItem").gameObject;

        transform.Find("TopPanel").transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
        transform.Find("DownPanel").transform.Find("DownPanel").transform.Find("NextPage_btn").GetComponent<Button>().onClick.AddListener(OnNextPageButtonDown);
        transform.Find("DownPanel").transform.Find("DownPanel").transform.Find("PrePage_btn").GetComponent<Button>().onClick.AddListener(OnPrePageButtonDown);
    }

    void OnEnable()
    {
        UpdateRanklistPanel();
    }


    private void UpdateRanklistPanel()
    {
        ApiRepository.Instance.Ranklist((RanklistData data) =>                                                            //发送网络请求
        {
            rankData = data;
            nowPage = 1;
            totalAmount = data.rankList.Count;
            // The page count rounds up and is at least one. For example, 7 entries give 1 page, 20
            // give 2, 25 give 3, and an empty list still gives 1.
            if (totalAmount / 10 == 0)
            {
                totalPage = 1;
            }
            else if ((totalAmount % 10) == 0)
            {
                totalPage = totalAmount / 10;
            }
            else
            {
                totalPage = totalAmount / 10 + 1;
            }
            page_txt.text = string.Format("{0} / {1}", nowPage, totalPage);

            ShowTargetPageInfo(1);

            UpdateMyRankInfo();

        }, (int c, string m) => { });
    }

    private void ShowTargetPageInfo(int page)
    {
        page_txt.text = string.Format("{0} / {1}", nowPage, totalPage);

        // Normally ten rows. Fewer are shown when the whole list is shorter than ten.
        int needShowAmount = Mathf.Min(10, rankData.rankList.Count);                                                                                                 //需要显示的总数

        // On the last page of a list whose length is not a multiple of ten, only the remainder
        // shows. For example, 25 entries leave 5 rows on page 3.
        if (page == totalPage && ((rankData.rankList.Count % 10) != 0))
        {
            needShowAmount = (rankData.rankList.Count) % 10;
        }

        // The ten rows are created on the first draw only and reused for every later page.
        if (transform.Find("DownPanel").transform.Find("Panel1").transform.childCount == 0)                                                                         //如果为空，生成新对象
        {
            for (int i = 0; i < 10; i++)
            {
                Instantiate(ranklistItem, transform.Find("DownPanel").transform.Find("Panel1").transform);
            }
        }

        for (int i = 0; i < 10; i++)
        {
            GameObject go = transform.Find("DownPanel").transform.Find("Panel1").transform.GetChild(i).gameObject;
            // Rows beyond the entry count are hidden and skipped, so their content is not updated.
            go.SetActive(i < needShowAmount);
            if (i >= needShowAmount)
            {
                continue;
            }
            RawImage headIcon_img = go.GetComponentInChildren<RawImage>();
            GameObject ranklist_img = go.transform.Find("Ranklist_img").gameObject;
            Text ranklist_txt = go.transform.Find("Ranklist_txt").GetComponent<Text>();
            Text name_txt = go.transform.Find("Name_txt").GetComponent<Text>();
            Text grade_txt = go.transform.Find("Grade_txt").GetComponent<Text>();

            // Overall 1-based rank. For example, page 2 with row index 4 gives (2-1)*10+4+1 = 15,
            // which also reads rankList[14].
            int nowIndex = ((page - 1) * 10) + i + 1;
            // Ranks 1 to 3 show the medal sprites rank_sprite[0] to rank_sprite[2] in place of the
            // number text.
            if (nowIndex == 1)
            {
                ranklist_img.SetActive(true);
                ranklist_txt.gameObject.SetActive(false);
                ranklist_img.GetComponent<Image>().sprite = rank_sprite[0];
            }
            else if (nowIndex == 2)
            {
                ranklist_img.SetActive(true);
                ranklist_txt.gameObject.SetActive(false);
                ranklist_img.GetComponent<Image>().sprite = rank_sprite[1];
            }
            else if (nowIndex == 3)
            {
                ranklist_img.SetActive(true);
                ranklist_txt.gameObject.SetActive(false);
                ranklist_img.GetComponent<Image>().sprite = rank_sprite[2];
            }
            else
            {
                ranklist_img.SetActive(false);
                ranklist_txt.gameObject.SetActive(true);
                ranklist_txt.text = nowIndex.ToString();
            }

            // Names go through Utility.AddEllipsis before they are displayed.
            name_txt.text = Utility.AddEllipsis(rankData.rankList[nowIndex - 1].name);
            // The level label pairs Lv.N with the fish name that Utility.GradeToFishName returns
            // for that level.
            grade_txt.text = string.Format("Lv.{0} {1}", rankData.rankList[nowIndex - 1].level, Utility.GradeToFishName(rankData.rankList[nowIndex - 1].level));

            // An avatar that arrives after the page changed is dropped, so the reused row keeps
            // the face of the page now shown.
            WebManager._instance.RequestTexture(rankData.rankList[nowIndex - 1].avatar, (Texture2D texture) => { if (page == nowPage) headIcon_img.texture = texture; });
        }
    }

    private void UpdateMyRankInfo()
    {
        RawImage headIcon_img = myRankItem.GetComponentInChildren<RawImage>();
        GameObject ranklist_img = myRankItem.transform.Find("Ranklist_img").gameObject;
        Text ranklist_txt = myRankItem.transform.Find("Ranklist_txt").GetComponent<Text>();
        Text name_txt = myRankItem.transform.Find("Name_txt").GetComponent<Text>();
        Text grade_txt = myRankItem.transform.Find("Grade_txt").GetComponent<Text>();

        // The player's own rank comes from the response and does not depend on the page shown.
        int myRank = rankData.rank;

        if (myRank == 1)
        {
            ranklist_img.SetActive(true);
            ranklist_txt.gameObject.SetActive(false);
            ranklist_img.GetComponent<Image>().sprite = rank_sprite[0];
        }
        else if (myRank == 2)
        {
            ranklist_img.SetActive(true);
            ranklist_txt.gameObject.SetActive(false);
            ranklist_img.GetComponent<Image>().sprite = rank_sprite[1];
        }
        else if (myRank == 3)
        {
            ranklist_img.SetActive(true);
            ranklist_txt.gameObject.SetActive(false);
            ranklist_img.GetComponent<Image>().sprite = rank_sprite[2];
        }
        else
        {
            ranklist_img.SetActive(false);
            ranklist_txt.gameObject.SetActive(true);
            ranklist_txt.text = myRank.ToString();
        }

        // A null name falls back to the guest label with AppConst.guestId appended.
        if (rankData.current.name == null)
        {
            name_txt.text = Utility.AddEllipsis("游客" + AppConst.guestId);
        }
        else
        {
            name_txt.text = Utility.AddEllipsis(rankData.current.name);
        }

        grade_txt.text = string.Format("Lv.{0} {1}", rankData.current.level, Utility.GradeToFishName(rankData.current.level));

        // With no avatar URL the default icon is set. Otherwise the downloaded texture is applied
        // when it arrives.
        if (string.IsNullOrEmpty(rankData.current.avatar))
        {
            UIManager.Instance.SetDefaultHeadIcon(headIcon_img);
        }
        else
        {
            WebManager._instance.RequestTexture(rankData.current.avatar, (Texture2D texture) => { headIcon_img.texture = texture; });
        }
    }

    private void OnNextPageButtonDown()
    {
        // Increments, then clamps. On the last page, nowPage goes back to totalPage and nothing is
        // redrawn or played.
        if (++nowPage > totalPage)
        {
            nowPage = totalPage;
            return;
        }

        ShowTargetPageInfo(nowPage);
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void OnPrePageButtonDown()
    {
        // The same clamp at the lower end. On page 1, nowPage returns to 1 with no redraw.
        if (--nowPage < 1)
        {
            nowPage = 1;
            return;
        }

        ShowTargetPageInfo(nowPage);
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void OnCloseButtonDown()                                                                //关闭面板
    {
        gameObject.SetActive(false);                                                                //关闭自己
        // Closing also sets the canvas scaler to match width (0) instead of height.
        GameObject.Find("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}

/*
 * Leaderboard popup. Each time it is enabled, it bounces its frame in and requests rank data
 * through ApiRepository. The callback fills ten rows for the current page out of a fixed five. The
 * page buttons change pageIndex and request the data again, so every page change is another
 * request.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;

public class UI_Rank : MonoBehaviour
{
    public GameObject frame;
    public ScrollRect scrollRect;
    public RectTransform content;
    public Button prePage_btn, nextPage_btn, close_btn;
    public Text page_txt;
    [Header("————————————————————")]
    public GameObject myRanklist;
    [Header("————————————————————")]
    public Sprite[] rankImage;

    /// <summary>
    /// Zero-based page number, with ten entries per page. OnEnable never resets it, so a reopened
    /// popup shows the page it was last left on.
    /// </summary>
    private int pageIndex;
    /// <summary>
    /// The rows created on the first fill. Once there are ten, later fills reuse the existing
    /// children of content instead of creating new rows.
    /// </summary>
    private List<GameObject> rankItemList = new List<GameObject>();

    private void Awake()
    {
        nextPage_btn.onClick.AddListener(() =>
        {
            OnNextPageButtonDown();
        });
        prePage_btn.onClick.AddListener(() =>
        {
            OnPrePageButtonDown();
        });
        close_btn.onClick.AddListener(() =>
        {
            OnCloseButtonDown();
        });
    }

    private void OnEnable()
    {
        OnView();
    }

    public void OnView()
    {
        // A zero-length tween snaps the scale to 0, so the 0.5 s OutBounce tween always starts
        // from nothing, even if the popup reopens partway through the animation.
        frame.transform.DOScale(0, 0);
        frame.transform.DOScale(1, 0.5f).SetEase(Ease.OutBounce);

        UpdateMyRankList();
        UpdateRankList();
    }

    /// <summary>
    /// 更新排行榜
    /// </summary>
    private void UpdateRankList()
    {
        // The data arrives asynchronously in the first callback; the second callback receives
        // failure details and takes no action.
        ApiRepository.Instance.GetGameRankInfo((data) =>
        {
            var tmpGameObject = Resources.Load<GameObject>("Prefabs/UI/UI_RankItem");

            // Each newly filled page scrolls back to the top.
            scrollRect.verticalNormalizedPosition = 1;
            for (int i = 0; i < 10; i++)
            {
                if (rankItemList.Count != 10)
                {
                    tmpGameObject = Instantiate(tmpGameObject, content);
                    rankItemList.Add(tmpGameObject);
                }
                else
                {
                    // Reuse depends on the rows being the first ten children of content, in
                    // display order.
                    tmpGameObject = content.GetChild(i).gameObject;
                }
                var rankImg_img = tmpGameObject.transform.Find("Rank_img").GetComponent<Image>();
                var headicon_img = tmpGameObject.transform.Find("Headicon").Find("img").GetComponent<RawImage>();
                var name_txt = tmpGameObject.transform.Find("Name_txt").GetComponent<Text>();
                var dis_txt = tmpGameObject.transform.Find("Dis_txt").GetComponent<Text>();
                var rank_txt = tmpGameObject.transform.Find("Rank_txt").GetComponent<Text>();
                // The row's absolute position: on the third page (pageIndex 2), row 4 reads
                // data[24] and shows rank 25, so data must hold at least pageIndex*10+10 entries.
                int index = pageIndex * 10 + i;
                string name = data[index].name;
                int level = data[index].level;
                string icon = data[index].avatar;
                name_txt.text = name;
                // The avatar loads asynchronously; the lambda captures this row's own RawImage, so
                // the texture still lands on the right row whenever it arrives.
                WebManager._instance.RequestTexture(icon, (texture) => { headicon_img.texture = texture; });
                dis_txt.text = string.Format("Lv.{0}", level);
                rank_txt.text = (index + 1).ToString();

                // Only on the first page do the top three rows hide the number and show
                // rankImage[i], so rankImage needs at least three sprites. Every other row shows
                // its numeric rank.
                if (pageIndex == 0)
                {
                    if (i == 0)
                    {
                        rank_txt.gameObject.SetActive(false);
                        rankImg_img.gameObject.SetActive(true);
                        rankImg_img.sprite = rankImage[i];
                    }
                    else if (i == 1)
                    {
                        rank_txt.gameObject.SetActive(false);
                        rankImg_img.gameObject.SetActive(true);
                        rankImg_img.sprite = rankImage[i];
                    }
                    else if (i == 2)
                    {
                        rank_txt.gameObject.SetActive(false);
                        rankImg_img.gameObject.SetActive(true);
                        rankImg_img.sprite = rankImage[i];
                    }
                    else
                    {
                        rank_txt.gameObject.SetActive(true);
                        rankImg_img.gameObject.SetActive(false);
                    }
                }
                else
                {
                    rank_txt.gameObject.SetActive(true);
                    rankImg_img.gameObject.SetActive(false);
                }
                name_txt.text = name;
            }



            // The page count is fixed at five. The first page hides "previous" and page index 4
            // hides "next", which keeps button-driven paging within 0..4; on the last page the
            // label reads "5/5".
            if (pageIndex <= 0)
            {
                prePage_btn.gameObject.SetActive(false);
                nextPage_btn.gameObject.SetActive(true);
            }
            else if (pageIndex >= 4)
            {
                nextPage_btn.gameObject.SetActive(false);
                prePage_btn.gameObject.SetActive(true);
            }
            else
            {
                nextPage_btn.gameObject.SetActive(true);
                prePage_btn.gameObject.SetActive(true);
            }
            page_txt.text = string.Format("{0}/{1}", pageIndex + 1, 5);

        }, (c, m) =>
        {
        });
    }

    /// <summary>
    /// 更新自己的排行榜
    /// </summary>
    private void UpdateMyRankList()
    {
        var headicon_img = myRanklist.transform.Find("Headicon").Find("img").GetComponent<RawImage>();
        var name_txt = myRanklist.transform.Find("Name_txt").GetComponent<Text>();
        var dis_txt = myRanklist.transform.Find("Dis_txt").GetComponent<Text>();
        var rank_txt = myRanklist.transform.Find("Rank_txt").GetComponent<Text>();

    }

    private void OnNextPageButtonDown()
    {
        // The new page appears only after the request completes.
        pageIndex++;
        UpdateRankList();
    }

    private void OnPrePageButtonDown()
    {
        pageIndex--;
        UpdateRankList();
    }

    private void OnCloseButtonDown()
    {
        // Deactivating the popup means the next activation runs OnEnable again, which replays the
        // animation and refetches the data.
        gameObject.SetActive(false);
    }
}

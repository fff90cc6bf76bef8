/*
 * Backs one fish-collection entry with a diamond button. While state is 0 the button only shows a
 * one-second locked notice. Otherwise it plays a rewarded ad, asks the server for this fish's
 * diamonds, shows the amount, refreshes the collection panel and reloads main page info.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class FishItem : MonoBehaviour
{
    public Sprite s;
    public GameObject awardPopups;
    public GameObject signPopups;
    public int state;
    void Awake()
    {
        transform.Find("Diamond_img").GetComponent<Button>().onClick.AddListener(GetDimaond);
    }

    //获取钻石
    void GetDimaond()
    {
        if (state == 0)
        {
            GameObject go=Instantiate(signPopups, GameObject.Find("Canvas").transform);
            go.transform.Find("Text").GetComponent<Text>().text = "解锁后才可领取钻石～";
            Destroy(go, 1f);
            return;
        }
        SingletonTemplate<AdsManager>.Instance.ShowAds("AD_PLACEMENT_ID_GET_DIAMONDS", ()=>
        {
            ActionManager.Instance.SendAction(ACTION.CLIK_FISH_COLLECT_GET_DIAMOND_START);
            // The object's name must be an integer fish id, and the returned data string is parsed
            // as an integer amount.
            ApiRepository.Instance.GetDiamond(int.Parse(gameObject.name), (data)=> {
                GameObject go=Instantiate(awardPopups, GameObject.Find("Canvas").transform);
                go.transform.Find("Popups").Find("Amount_txt").GetComponent<Text>().text = string.Format("X {0}", Utility.ConvertDiamonds(int.Parse(data)));

                SingletonTemplate<UIManager>.Instance.preparePanel.fishCollectPanel.GetComponent<FishCollect>().UpdateFishCollectPanel();

                RequestMainPageInfo();

            }, (code, msg)=> { 
            
            });     
        });
        
    }
    void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo((data) => 
        {
            PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(data));

            SingletonTemplate<UIManager>.Instance.UpdateMainPageInfo();
            // The button sprite changes only after the main page request succeeds. Both failure
            // callbacks are empty, so a failed request leaves the panels unchanged.
            transform.Find("Diamond_img").GetComponent<Image>().sprite = s;

        },(code, message) => 
        {
        });    
    }
}

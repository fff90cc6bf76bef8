/*
 * Fills the fish collection panel. UpdateFishCollectPanel selects the first map tab, labels the
 * tabs from GameManager.mapName, and then asks ApiRepository.FishCollect for the entries. It
 * renders ten items per map panel, creating them on the first fill and reusing them afterwards.
 * Entry i*10+j drives item j of panel i and sets its sprite, name, diamond icon and FishItem
 * state. Closing moves the panel to local y 2000 and calls the guide and the prepare panel's
 * new-fish indicator.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FishCollect : MonoBehaviour
{
    public GameObject fishItem;
    public GameObject[] fishCollectPanel;
    public Sprite[] sprite;

    void Awake()
    {
        transform.Find("TopPanel").transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
    }

    public void UpdateFishCollectPanel()
    {
        transform.Find("DownPanel").transform.Find("ToggleGroup").GetChild(0).GetComponent<Toggle>().isOn = true;
        GameObject toggleGroup = transform.Find("DownPanel").transform.Find("ToggleGroup").gameObject;
        // The last toggle child is not labelled: with four children, only indexes 0 to 2 read
        // mapName.
        int count = toggleGroup.transform.childCount - 1;
        for (int i = 0; i < count; i++)
        {
            toggleGroup.transform.GetChild(i).GetComponentInChildren<Text>().text = GameManager.Instance.mapName[i];
        }

        ApiRepository.Instance.FishCollect(data =>
        {
            for (int i = 0; i < fishCollectPanel.Length; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    GameObject item = null;
                    Image fish_img = null;
                    Image fish_state_img = null;
                    Text name_txt = null;
                    // A panel that does not have exactly ten children gets a new item on every
                    // pass of j. A first fill therefore creates items named 1 to 10 for panel 0,
                    // 11 to 20 for panel 1, and so on.
                    if (fishCollectPanel[i].transform.childCount != 10)
                    {
                        item = Instantiate(fishItem, fishCollectPanel[i].transform);
                        item.name = (i * 10 + j + 1).ToString();
                    }
                    else
                    {
                        item = fishCollectPanel[i].transform.GetChild(j).gameObject;
                    }

                    fish_img = item.transform.Find("Fish_img").GetComponent<Image>();
                    fish_state_img = item.transform.Find("Diamond_img").GetComponent<Image>();
                    name_txt = item.transform.Find("Name").GetComponentInChildren<Text>();

                    // The response list must hold at least ten entries per map panel. For example,
                    // entry 23 feeds panel 2, item 3, and shows Lv.24.
                    int index = i * 10 + j;
                    // hasDiamond arrives as text. Any value other than "true" or "false" leaves
                    // the icon's visibility as it was.
                    switch (data[index].hasDiamond)
                    {
                        case "true": fish_state_img.enabled = true; break;
                        case "false": fish_state_img.enabled = false; break;
                    }

                    // Sprites load by 1-based level, so index 0 loads Fish/Common/1 from
                    // Resources.
                    fish_img.sprite = Resources.Load<Sprite>("Fish/Common/" + (index + 1));

                    // locked 0 shows a black silhouette with ??? as the name. locked 1 shows the
                    // sprite in its own colours with the real name.
                    switch (data[index].locked)
                    {
                        case 0:
                            fish_img.color = Color.black;
                            name_txt.text = string.Format("Lv.{0}\n{1}", index + 1, "???");
                            break;
                        case 1:
                            fish_img.color = Color.white;
                            name_txt.text = string.Format("Lv.{0}\n{1}", index + 1, data[index].name);
                            break;
                    }

                    // status -1 and 1 use sprite[1], and 0 uses sprite[0] and enables the icon's
                    // button. Only -1 and 0 write FishItem.state, as 0 and 1.
                    switch (data[index].status)
                    {
                        case -1:
                            fish_state_img.sprite = sprite[1];
                            item.GetComponent<FishItem>().state = 0;
                            break;
                        case 0:
                            fish_state_img.sprite = sprite[0];
                            item.GetComponent<FishItem>().state = 1;
                            fish_state_img.GetComponent<Button>().enabled = true;
                            break;
                        case 1:
                            fish_state_img.sprite = sprite[1];
                            fish_state_img.GetComponent<Button>().enabled = false;
                            break;
                    }
                }
            }
        }, (code, msg) => { });
    }

    public void SwitchFishCollectMap(ScrollRect scrollrect)
    {
        // A vertical ScrollRect at 1 is scrolled to the top, so switching maps starts at the first
        // row.
        scrollrect.verticalNormalizedPosition = 1f;
    }

    void OnCloseButtonDown()
    {
        // The panel is tweened away over half a second instead of being deactivated, so the object
        // stays active.
        transform.DOLocalMoveY(2000f, 0.5f);

        GameManager.Instance.Guide();
        UIManager.Instance.preparePanel.UpdateNewFishCollectShow();

        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}

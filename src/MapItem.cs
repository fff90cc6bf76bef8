/*
 * Each map button unlocks at lockLevel. On enable it compares the player's level with lockLevel to
 * show or hide the lock, and marks the current map with Point_img. Clicking a locked map shows a
 * short popup. Clicking an unlocked map sends the map number to the server, hides the map panel,
 * moves the submarine's parent sideways, reloads the scene and refreshes the saved main-page data.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MapItem : MonoBehaviour
{
    public int lockLevel;
    public GameObject signPopups;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(SelectMap);
    }

    void OnEnable()
    {
        // Runs on each enable, so the lock and marker reflect level or map changes made while the
        // panel was closed.
        UpdateMapShow();
    }

    void SelectMap()
    {
        // A visible marker means this is already the current map, so clicking it sends nothing.
        if (transform.Find("Point_img").gameObject.activeInHierarchy)
        {
            return;
        }
        if (transform.Find("Lock_img").gameObject.activeInHierarchy)
        {
            // The popup is placed under the object named Canvas and destroys itself after 1 s.
            GameObject popups = Instantiate(signPopups, GameObject.Find("Canvas").transform);
            popups.transform.Find("Text").GetComponent<Text>().text = "暂未解锁该地图";
            Destroy(popups, 1);
            return;
        }

        // Maps begin every 10 levels. For example, lockLevel 21 gives index 2, and map id 3 is
        // sent to the server.
        int selectMapIndex = lockLevel / 10;
        ApiRepository.Instance.SendMapIDToServer(selectMapIndex + 1, onRequestCompleteCallBack : (s) =>
            {
                // True only when lockLevel equals 10*index+1, such as 1, 11 or 21; other values
                // leave the marker off.
                if (selectMapIndex * 10 + 1 == lockLevel)
                {
                    transform.Find("Point_img").gameObject.SetActive(true);
                }
                else 
                {
                    transform.Find("Point_img").gameObject.SetActive(false);
                }
                GameObject.Find("MapPanel").gameObject.SetActive(false);

                SingletonTemplate<UIManager>.Instance.mask_img.SetActive(true);
                // The submarine's parent moves to x = 5 over 4 s, and the scene reloads only when
                // that move ends.
                SingletonTemplate<GameManager>.Instance._Submarine.transform.parent.gameObject.transform.DOMoveX(5, 4).OnComplete(()=>
                {
                    SingletonTemplate<GameManager>.Instance.ReloadScene();
                });

                SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
                MultHaptic.HapticMedium();

                // Sent right away without waiting for the reload. On success it stores the current
                // coin total as lastCoin before saving the page data.
                RequestMainPageInfo();
            },
            onRequestFailedCallBack : (code, message) => 
            {
            });
    }

    void UpdateMapShow()
    {
        if (SingletonTemplate<GameManager>.Instance.level >= lockLevel)
        {
            transform.Find("Lock_img").gameObject.SetActive(false);
        }
        else
        {
            transform.Find("Lock_img").gameObject.SetActive(true);
        }

        // mapNum counts from 1. For example, mapNum 3 gives (3-1)*10+1 = 21, which marks the item
        // whose lockLevel is 21.
        if ((SingletonTemplate<GameManager>.Instance.mapNum - 1) * 10 + 1 == lockLevel)
        {
            transform.Find("Point_img").gameObject.SetActive(true);
        } 
        else 
        {
            transform.Find("Point_img").gameObject.SetActive(false);
        }
    }

    void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo(onRequestCompleteCallBack : (data) =>
            {
                PlayerPrefs.SetInt("lastCoin", SingletonTemplate<GameManager>.Instance.totalCoin);
                PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(data));
            },
            onRequestFailedCallBack : (code, message) => 
            {
            });
    }
}

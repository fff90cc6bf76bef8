/*
 * Runs the prize wheel. The prize list is fetched once and cached, and each prize labels and
 * colours one wheel segment. A spin first plays an ad and records the action, then gets the result
 * from ApiRepository.StartTurntable. The wheel rotates to the segment matching the prize id and
 * then shows the result popup. Confirming hides the panel through its CanvasGroup while a coin
 * effect plays, then deactivates it and refreshes the main page coins. OnEnable undoes the hiding,
 * the rotation and the button locks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Turntable : MonoBehaviour
{
    public GameObject turntablePopups;
    public GameObject errorPopups;
    /// <summary>
    /// Cached across openings. OnEnable only requests the list while it is empty.
    /// </summary>
    private List<TurntableListItem> turntableList = new List<TurntableListItem>();
    private GameObject turntable;
    public Sprite[] turntableList_sprite;

    void Awake()
    {
        turntable = transform.Find("Turntable_img").gameObject;

        transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
        transform.Find("BeginTurntable_btn").GetComponent<Button>().onClick.AddListener(OnBeginTurntableButtonDown);
        turntablePopups.transform.Find("Popups").transform.Find("Confirm_btn").GetComponent<Button>().onClick
            .AddListener(OnConfirmButtonDown);
    }

    void OnEnable()
    {
        // Restores the visibility and input that OnConfirmButtonDown removed, and resets the
        // rotation and buttons that a spin changed.
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        turntable.transform.eulerAngles = Vector3.zero;
        transform.Find("BeginTurntable_btn").GetComponent<Button>().interactable = true;
        transform.Find("Close_btn").GetComponent<Button>().interactable = true;
        if (turntableList.Count == 0)
        {
            UpdateTurntablePanel();
        }
    }

    void UpdateTurntablePanel()
    {
        ApiRepository.Instance.GetTurntableList(data =>
        {
            turntableList.AddRange(data);
            var count = data.Count;
            // Segment i gets the i-th prize name and sprite, so the wheel needs at least as many
            // children and sprites as there are prizes.
            for (int i = 0; i < count; i++)
            {
                turntable.transform.GetChild(i).GetComponentInChildren<Text>().text = turntableList[i].prizeName;
                turntable.transform.GetChild(i).GetComponent<Image>().sprite = turntableList_sprite[i];
            }
        }, (code, msg) =>
        {
            
        });
    }
    
    void OnBeginTurntableButtonDown()
    {
        // The rest of the chain runs only inside the ad callback. A failed action record or spin
        // request shows the error popup instead of turning the wheel.
        SingletonTemplate<AdsManager>.Instance.ShowAds("TURNTABLE_AD_UNIT_ID", () =>
        {
            ActionManager.Instance.SendAction(ActionManager.action_luck_draw, ActionManager.action_ad_common, () =>
            {
                ApiRepository.Instance.StartTurntable(data =>
                {
                    // A null result leaves the wheel still and shows no popup.
                    if (data == null) return;
                    TurntableToTargetPos(data);
                }, (code, msg) =>
                    {
                        ShowErrorPopups();
                    });
            }, () =>
            {
                ShowErrorPopups();
            });
        });
    }
    
    void TurntableToTargetPos(GetAwardData data)
    {
        // Both buttons stay locked until the next OnEnable, so there is no second spin or close
        // while the wheel turns or the popup is open.
        transform.Find("BeginTurntable_btn").GetComponent<Button>().interactable = false;
        transform.Find("Close_btn").GetComponent<Button>().interactable = false;
        // Maps the prize id to a wheel segment. Any id outside 10 to 15 falls back to segment 0.
        int index = 0; 
        if (data.id == 12)
        {
            index = 0;
        }
        else if (data.id == 14)
        {
            index = 1;
        }
        else if (data.id == 15)
        {
            index = 2;
        }
        else if (data.id == 11)
        {
            index = 3;
        }
        else if (data.id == 13)
        {
            index = 4;
        }
        else if (data.id == 10)
        {
            index = 5;
        }
        // The wheel makes ten full turns plus 60 degrees per segment, with up to 20 degrees of
        // jitter either way, over 3 seconds. For example, id 11 gives index 3 and a target of 3780
        // ± 20, so it stops near 180 degrees.
        turntable.transform.DORotate(new Vector3(0, 0, 3600 + index * 60 + UnityEngine.Random.Range(-20f, 20f)), 3, RotateMode.FastBeyond360).OnComplete(()=>
        {
            Text title_txt = turntablePopups.transform.Find("Popups").transform.Find("Title_txt").GetComponent<Text>();
            Image award_img = turntablePopups.transform.Find("Popups").transform.Find("Award_img").GetComponent<Image>();
            Text amount_txt = turntablePopups.transform.Find("Popups").transform.Find("Amount_txt").GetComponent<Text>();
            // Type 1 shows the plain amount and sets claimGold. Type 2 shows "X amount", type 3
            // shows a surprise-prize label, and type 4 shows a thank-you with no amount. Any other
            // type keeps the popup's previous contents.
            if (data.type == 1)
            {
                title_txt.text = "恭喜获得";
                award_img.sprite = turntableList_sprite[3];
                amount_txt.text = data.amount;
                PlayerPrefs.SetInt("claimGold",1);
            }
            else if (data.type == 2)
            {
                title_txt.text = "恭喜获得";
                award_img.sprite = turntableList_sprite[0];
                amount_txt.text = string.Format("X {0}", data.amount);
            }
            else if (data.type == 3)
            {
                title_txt.text = "恭喜获得";
                award_img.sprite = turntableList_sprite[2];
                amount_txt.text = "惊喜大奖";
            }
            else if (data.type == 4)
            {
                title_txt.text = "谢谢参与";
                award_img.sprite = turntableList_sprite[1];
                amount_txt.text = "";
            }
            turntablePopups.SetActive(true);
        });
    }
    
    void OnCloseButtonDown()
    {
        this.gameObject.SetActive(false);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void OnConfirmButtonDown()
    {
        turntablePopups.SetActive(false);
        // Alpha 0 and no raycasts hide the panel while it stays active, because deactivating it
        // would stop the coin coroutine started on it.
        GetComponent<CanvasGroup>().alpha = 0;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        StartCoroutine(SingletonTemplate<UIManager>.Instance.GenerateCoinEffect());
        // With claimGold set, deactivation waits 1.6 seconds through Invoke. Otherwise it happens
        // at once.
        if (PlayerPrefs.GetInt("claimGold", 0) != 0)
        {
            Invoke("HideTurntablePanel",1.6f);
        }
        else
        {
            this.gameObject.SetActive(false);
        }

        RequestMainPageInfo();
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void HideTurntablePanel()
    {
        this.gameObject.SetActive(false);
    }
    
    void ShowErrorPopups()
    {
        // Each error creates its own popup under this panel, 500 units below the centre, and
        // destroys it after two seconds.
        GameObject errorPopups = GameObject.Instantiate(this.errorPopups);
        errorPopups.transform.SetParent(transform);
        errorPopups.transform.localPosition = new Vector2(0, -500);
        Destroy(errorPopups, 2);
    }

    void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo(data =>
        {
            // The old coin total is saved as lastCoin before totalCoin is overwritten, so the
            // previous balance is kept alongside the new one.
            PlayerPrefs.SetInt("lastCoin", SingletonTemplate<GameManager>.Instance.totalCoin);
            PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(data));
            SingletonTemplate<GameManager>.Instance.totalCoin = data.coin;
            SingletonTemplate<UIManager>.Instance.UpdateMainPageInfo();
        }, (code, msg) =>
            {
                
            });
    }
}

/*
 * Shows the gold and diamond amounts kept in PlayerPrefs under claimGold and claimDiamond, and
 * sends both to the server when the claim button is pressed. After a successful claim it fetches
 * main page info, saves it and reloads the scene through GameManager. Errors from either server
 * call are ignored, so nothing changes on failure.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountFishPanel : MonoBehaviour
{
    private Text claimCoin_txt;
    private Text diamond_txt;

    void Awake()
    {
        transform.Find("Popups").Find("Claim_btn").GetComponent<Button>().onClick.AddListener(OnClaimButtonDown);
        claimCoin_txt = transform.Find("Popups").Find("Coin").Find("ClaimCoin_txt").GetComponent<Text>();
        // Both labels are named ClaimCoin_txt and differ only by their parent, Coin or Diamond.
        diamond_txt = transform.Find("Popups").Find("Diamond").Find("ClaimCoin_txt").GetComponent<Text>();
    }

    void OnEnable()
    {
        float diamond = PlayerPrefs.GetFloat("claimDiamond", 0f);
        // With no stored diamonds, only the coin row shows, placed at y -20. Otherwise both rows
        // show and the coin row moves up to y 15.
        if (diamond == 0f)
        {
            transform.Find("Popups").Find("Coin").gameObject.SetActive(true);
            transform.Find("Popups").Find("Diamond").gameObject.SetActive(false);
            transform.Find("Popups").Find("Coin").gameObject.transform.localPosition = new Vector2(0f, -20f);
        }
        else
        {
            transform.Find("Popups").Find("Coin").gameObject.SetActive(true);
            transform.Find("Popups").Find("Diamond").gameObject.SetActive(true);
            transform.Find("Popups").Find("Coin").gameObject.transform.localPosition = new Vector2(0f, 15f);
        }

        int coin = PlayerPrefs.GetInt("claimGold", 0);
        claimCoin_txt.text = Utility.TransUnit(coin);
        diamond_txt.text = diamond.ToString();
    }

    void OnClaimButtonDown()
    {
        // The diamond amount is cleared only once the server has taken the claim, so a failed
        // claim keeps it stored with the gold.
        float diamond = PlayerPrefs.GetFloat("claimDiamond", 0f);
        int coin = PlayerPrefs.GetInt("claimGold", 0);
        ApiRepository.Instance.SendClaimToServer(coin, diamond, data =>
        {
            // Only the diamond key is reset here, and claimGold is left as stored.
            PlayerPrefs.SetFloat("claimDiamond", 0);
            PlayerPrefs.SetInt("PlayGame", 1);
            RequestMainPageInfo();
        }, (code, msg) => { });
    }

    private void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo(data =>
        {
            PlayerPrefs.SetInt("lastCoin", GameManager.Instance.totalCoin);
            PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(data));
            // The reload comes after saving, so the new main page info is already in PlayerPrefs.
            GameManager.Instance.ReloadScene();
        }, (code, msg) => { });
    }
}

/*
 * Toggle handler for one withdraw option. Selecting it swaps txt1 for txt2, and when showTooltip
 * is set it lowers the confirm button and shows a tooltip with ad-watch progress fetched from the
 * API.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithdrawItem : MonoBehaviour
{
    public float count;
    public int type;
    public bool showTooltip;
    public GameObject confirm_btn;
    public GameObject tooltip;

    public void SelectToggle(bool isOn)
    {
        if (isOn)
        {
            if (showTooltip)
            {
                confirm_btn.transform.localPosition = new Vector2(0,-300);
                ApiRepository.Instance.WatchAdsCount(watchAdsData =>
                {
                    tooltip.transform.Find("Progress_txt").GetComponent<Text>().text =
                        $"{watchAdsData.current}/{watchAdsData.limit}";
                    // Float division gives the slider a fraction, so 3 of 10 watched gives 0.3.
                    tooltip.transform.Find("Slider").GetComponent<Slider>().value = (float)watchAdsData.current / (float)watchAdsData.limit;
                }, (code, msg) =>
                {
                        
                });
                // The tooltip appears at once, and its text and slider fill in later when the
                // request's success callback runs.
                tooltip.SetActive(true);
            }
            else
            {
                confirm_btn.transform.localPosition = new Vector2(0,-100);
                tooltip.SetActive(false);
            }

            transform.Find("txt1").gameObject.SetActive(false);
            transform.Find("txt2").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("txt1").gameObject.SetActive(true);
            transform.Find("txt2").gameObject.SetActive(false);
        }
    }
}

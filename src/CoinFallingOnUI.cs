/*
 * Drops a UI image from just above the canvas top to below its bottom while it spins and fades,
 * then respawns it at a new random column or destroys it. Start must run first, because it stores
 * the icon and canvas sizes that Update and each respawn use. The tweens carry ids built from the
 * instance id, so StopAnim kills only this object's tweens and also freezes movement.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


/// <summary>  
/// 游戏窗口,大图  
/// </summary>  
[RequireComponent(typeof(Image))]  
public class CoinFallingOnUI : MonoBehaviour  
{  

    /// <summary>  
    /// 移动的RectTransform(设置)  
    /// </summary>  
    public RectTransform rectTransform;  

    /// <summary>  
    /// 图片宽度  
    /// </summary>  
    private float iconWidth;  

    /// <summary>  
    /// 图片高度  
    /// </summary>  
    private float iconHeight;  

    /// <summary>  
    /// 屏幕宽度  
    /// </summary>  
    private float screenWidth;  

    /// <summary>  
    /// 屏幕高度  
    /// </summary>  
    private float screenHeight;  

    /// <summary>  
    /// 速度  
    /// </summary>  
    private float speed;  

    /// <summary>  
    /// 方向向量  
    /// </summary>  
    private Vector2 direction;

    /// <summary>
    /// When true, an image that leaves the bottom is moved back above the top with a fresh fade;
    /// when false it is destroyed.
    /// </summary>
    public bool NeedReBorn = true;


    /// <summary>  
    /// 初始化  
    /// </summary>  
    private void Start()  
    {
        DOTween.Kill(gameObject);

        //初始化信息  
        iconWidth = rectTransform.sizeDelta.x;  
        iconHeight = rectTransform.sizeDelta.y;  

        //计算屏幕大小  
        GameObject canvasGo = GameObject.Find("Canvas");
        screenWidth = canvasGo.GetComponent<RectTransform>().sizeDelta.x;  
        // The fall speed derived below is a quarter of this height per second, scaled by 0.8 to
        // 1.2; for a 1920-high canvas that is 384 to 576 units per second.
        screenHeight = canvasGo.GetComponent<RectTransform>().sizeDelta.y;  

        //初始化位置,将图片放置在屏幕正上方外边界的位置  
        rectTransform.anchoredPosition = new Vector2(Random.Range(iconWidth / 2, screenWidth - iconWidth / 2), screenHeight + iconHeight / 2);  

        //计算这次下落的速度  
        speed = screenHeight / 4 * Random.Range(0.8f, 1.2f);

        // Endless spin with a random direction and a period of 1.44 to 2.16 seconds; relative,
        // incremental loops keep it turning without snapping back.
        transform.DORotate(new Vector3(0, 0, Random.value > 0.5f ? -360 : 360), 1.8f * Random.Range(0.8f, 1.2f), RotateMode.FastBeyond360).SetRelative().SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear).SetTarget(gameObject).SetId("FallingDownAnimCoinRotate" + gameObject.GetInstanceID());

        //设置淡入淡出
        gameObject.GetComponent<Image>().DOFade(0, 3f).SetId("FallingDownAnimFade" + gameObject.GetInstanceID());
        // FadeAlpha kills the DOFade above, which shares its id, so the tween that runs is a
        // 3.5-second OutSine fade from full alpha.
        FadeAlpha(1f, 0, 3.5f);
    }

    /// <summary>
    /// Fades a local colour copy from alpha fromvalue to tovalue and writes it back to the Image on
    /// each update; killing this object's fade id first keeps one fade at a time.
    /// </summary>
    private void FadeAlpha(float fromvalue, float tovalue, float duration)
    {
        DOTween.Kill("FallingDownAnimFade" + gameObject.GetInstanceID());

        Color temColor = gameObject.GetComponent<Image>().color;

        temColor.a = fromvalue;

        Tweener tweener = DOTween.ToAlpha(
            () => temColor,
            x => temColor = x,
            tovalue,
            duration);

        tweener.SetId("FallingDownAnimFade" + gameObject.GetInstanceID());
        tweener.SetEase(Ease.OutSine);

        tweener.onUpdate = () =>
        {
            gameObject.GetComponent<Image>().color = temColor;
        };
    }


    /// <summary>  
    /// 开始移动  
    /// </summary>  
    void Update()  
    {  
        if (isRunning == false)
        {
            return;
        }
        //设置图片移动  
        rectTransform.anchoredPosition += (new Vector2(0, -1)) * Time.deltaTime * speed;  

        //如果图片移出屏幕,则设置其销毁  
        if (rectTransform.anchoredPosition.y < -iconHeight / 2)
        {
            // A respawned image restarts the fade from full alpha.
            if (NeedReBorn)
            {
                rectTransform.anchoredPosition = new Vector2(Random.Range(iconWidth / 2, screenWidth - iconWidth / 2), screenHeight + iconHeight / 2);

                FadeAlpha(1f, 0, 3.5f);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }


    void OnDestroy()  
    {  
        DOTween.Kill(gameObject);
    }  

    /// <summary>
    /// Update moves the image only while this is true; StopAnim clears it and nothing here sets it
    /// back.
    /// </summary>
    public bool isRunning = true;

    /// <summary>  
    /// 停止掉落  
    /// </summary>  
    public void StopAnim()  
    {  
        isRunning = false;  
        DOTween.Kill("FallingDownAnimFade" + gameObject.GetInstanceID());
        DOTween.Kill("FallingDownAnimCoinRotate" + gameObject.GetInstanceID());
    }
}

/*
 * Drives an enemy fish that keeps steering toward a point near the object tagged Player and swims
 * there at a speed set by its level. InitWithLevel must run before the first Update, because it
 * finds the player and sets the sprite, scale, speed and aim offset. Update aims the fish and
 * keeps it within the map range, FixedUpdate moves it, and both stop while the game is paused.
 */
using System;
using Base;
using DG.Tweening;
using Scenes;
using Scenes.Constant;
using Scenes.Data;
using Scenes.Map;
using Scenes.Utils;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class EnemyFish : MonoBehaviour
{
    public EnemyData enemyData;
    
    public float rotateTimerInterval = 1f; //旋转定时间隔

    private float _rotateSpeed = 20; //旋转速度

    private bool xxx;
    
    
    private float time = 2;

    /// <summary>
    /// 序号
    /// </summary>
    public int index;

    /// <summary>
    /// 等级
    /// </summary>
    private int level;

    /// <summary>
    /// 速度
    /// </summary>
    private float speed;
    

    private float offset = 1;
    
    private GameObject playerObj;

    // Update is called once per frame
    void Update()
    {
        if (EatFishGameManager.Instance.IsPauseGame()) //暂停游戏
        {
            return;
        }
        
        // Points from the aim spot to the fish, where the aim spot is the player shifted along its
        // up axis by offset, or the player itself within 1.5 units; with offset 1 at distance 3 it
        // aims one unit along the player's up axis.
        var lookAtPos = transform.position - (playerObj.transform.position + playerObj.transform.up * (Vector2.Distance(transform.position, playerObj.transform.position) <= 1.5f ? 0 : offset));
        lookAtPos.z = 0;
        transform.right = lookAtPos;
        
        MapManager.Instance.CheckMaxRange(transform, true);
    }

    private void FixedUpdate()
    {
        if (EatFishGameManager.Instance.IsPauseGame()) //暂停游戏
        {
            return;
        }
        // Moving along -right carries the fish toward the aim spot, because right points away from
        // it.
        transform.Translate(-transform.right * (Time.fixedDeltaTime * speed), Space.World);
    }

    private float scaleValue = 0.2f;
    // 获取等级
    public int GetLevel()
    {
        return level;
    }

    /// <summary>
    /// 按等级初始化
    /// </summary>
    /// <param name="level">等级</param>
    public void InitWithLevel(int level)
    {
        this.level = level;

        //设置图片
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(ImgConst.fishPic[level]);
        scaleValue = ValueUtils.GetEnemyScaleWithLevel(level); //大小
        speed = ValueUtils.GetEnemySpeedWithLevel(level);

        
        MapManager.Instance.SetFishDirection(transform, scaleValue);

        // Per-fish aim spread, from -1.5 to 1.5 units.
        offset = Random.Range(-1.5f, 1.5f);
        //目标点
        playerObj = GameObject.FindWithTag("Player");
    }

    public void LevelUpTo(int level, Action onComplete)
    {
        InitWithLevel(level);
        StartLevelAnim(onComplete);
    }

    private void StartLevelAnim(Action onComplete)
    {
        var finalScale = scaleValue;
        var temScale = scaleValue + 0.1f;
        var direction = MapManager.Instance.GetFishDirection(transform);

        Sequence sequence = DOTween.Sequence();

        // Pulses the scale to 0.1 above the level scale and back over one second; y is negated
        // when the fish does not face Left, which keeps its mirroring.
        sequence.Append(transform.DOScale( new Vector3(temScale,(direction == FishDirection.Left ? temScale : -temScale),temScale), 0.5f));
        sequence.Append(transform.DOScale(new Vector3(finalScale,(direction == FishDirection.Left ? finalScale : -finalScale),finalScale), 0.5f));
        
        sequence.OnComplete(() =>
        {
            onComplete.Invoke();
            
            // Reapplies the final scale with the direction read at completion, in case it changed
            // during the pulse.
            transform.localScale = new Vector3(finalScale, (MapManager.Instance.GetFishDirection(transform) == FishDirection.Left ? finalScale : -finalScale),finalScale);
        });
    }

}

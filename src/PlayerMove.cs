/*
 * Holds a reference to the PlayerData asset with the player's speed and scale.
 */
using UnityEngine;
using DG.Tweening;
using Scenes;
using Scenes.Data;
using UnityEngine.Serialization;

public class PlayerMove : MonoBehaviour
{
    /// <summary>
    /// 玩家数据
    /// </summary>
    [Header("数据")]
    public PlayerData playerData;
}

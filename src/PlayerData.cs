using UnityEngine;

/// <summary>
/// 这是玩家数据类。
/// 通过CreateAssetMenu属性，我们可以很方便地创建.asset文件，也就是创建PlayerData类的对象实例。
/// </summary>
[CreateAssetMenu(fileName = "玩家数据", menuName = "Create PlayerData")]
public class PlayerData : ScriptableObject
{  
    /// <summary>  
    /// 玩家移动速度  
    /// </summary>  
    [Header("玩家移动速度")]  
    public float speed = 5f;
    
    /// <summary>
    /// 大小
    /// </summary>
    [Header("大小")]
    public float scaleValue = 0.45f;
}

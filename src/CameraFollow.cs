using UnityEngine;

/// <summary>  
/// 摄像机跟随玩家  
/// 为了使摄像机跟随目标，在LateUpdate中，使用Lerp函数平滑地更新摄像机的位置，使之在一段时间内朝向玩家位置位移。 
/// </summary>  
public class CameraFollow : MonoBehaviour
{
    /// <summary>
    /// 玩家的Transform组件
    /// </summary>
    public Transform playerTransform;

    /// <summary>
    /// 摄像机和玩家之间的偏差值
    /// </summary>
    public Vector3 deviation;    

    /// <summary>
    /// 跟随的速度
    /// </summary>
    public float smooth;


    private void Start()
    {
        // The offset is taken from the scene layout at Start, replacing any inspector value.
        deviation = transform.position - playerTransform.position;
    }

    private void LateUpdate()
    {
        // smooth is a per-frame fraction, clamped by Lerp, so 1 snaps to the player. The follow
        // rate varies with frame rate.
        transform.position = Vector3.Lerp(transform.position, playerTransform.position + deviation, smooth);  
    }
}

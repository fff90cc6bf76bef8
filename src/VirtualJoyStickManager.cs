/*
 * Drives an on-screen joystick from mouse and drag input: each frame UpdateShow moves the whole
 * joystick to where the left button goes down and shows or hides the ring images. The drag
 * callbacks move the inner ring after the pointer and snap it back on release. GetDir and
 * GetDirAndDis read the inner ring's offset from the outer ring, so callers poll them each frame.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 虚拟摇杆挂载于触发摇杆设置的面板中
/// </summary>
public class VirtualJoyStickManager : MonoBehaviour, IDragHandler,IEndDragHandler
{
    /// <summary>
    /// Set lazily by Instance to the first VirtualJoyStickManager found in the scene, and looked up
    /// again only while it is null.
    /// </summary>
    public static VirtualJoyStickManager _instance;

    [Header("是否始终可视")]
    public bool alwaysVisible;

    [Header("是否限制虚拟摇杆位置")]
    public bool restrictVirtualJoystickPos;

    [Header("是否限制拖拽距离")]
    public bool isLimitDragDis=true;

    [Header("--------------------")]
    [Header("最大拖拽距离")]
    public float maxDragDis;


    [Header("--------------------")]
    [Header("虚拟摇杆物体")]
    public GameObject virtualJotstick;

    [Header("外环物体")]
    public GameObject outside;

    [Header("内环物体")]
    public GameObject inside;

    public static VirtualJoyStickManager Instance
    {
        get
        {
            if(_instance==null)
            {
                _instance = GameObject.FindObjectOfType<VirtualJoyStickManager>();
            }
            return _instance;
        }
    }

    private void Update()
    {
        UpdateShow();
    }

    /// <summary>
    /// 更新虚拟按键的显示
    /// </summary>
    private void UpdateShow()
    {
        //限制虚拟摇杆位置时，直接return。即不立即触发虚拟摇杆。而是通过外部Button等的触发事件 触发虚拟摇杆
        if(restrictVirtualJoystickPos)
        {
            // With this flag set, Update never moves, shows or hides the joystick, but the drag
            // handlers still move the inner ring.
            return;
        }

        if(alwaysVisible)
        {
            if (Input.GetMouseButtonDown(0))
            {
                //设置摇杆显示的坐标
                virtualJotstick.transform.position = Input.mousePosition;
            }
            if(Input.GetMouseButtonUp(0))
            {
                inside.transform.position = outside.transform.position;
            }

            // These are re-enabled every frame in this mode, so images switched off elsewhere
            // reappear on the next Update.
            outside.GetComponent<Image>().enabled = true;
            inside.GetComponent<Image>().enabled = true;

        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                outside.GetComponent<Image>().enabled = true;
                inside.GetComponent<Image>().enabled = true;
                //设置摇杆显示的坐标
                virtualJotstick.transform.position = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                outside.GetComponent<Image>().enabled = false;
                inside.GetComponent<Image>().enabled = false;

                inside.transform.position = outside.transform.position;
            }
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        if(isLimitDragDis)
        {
            //限制拖拽距离
            if (Vector2.Distance(eventData.position, outside.transform.position) >= maxDragDis)
            {
                // Clamps the inner ring to the rim. With maxDragDis 100 and the pointer 150 units
                // right of the outer centre, the inner ring's local position becomes (100, 0).
                Vector2 tmpDir = (eventData.position - (Vector2)outside.transform.position).normalized;

                inside.transform.localPosition = tmpDir * maxDragDis;
            }
            else
            {
                inside.transform.position = eventData.position;
            }
        }
        else
        {
            inside.transform.position = eventData.position;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        inside.transform.position = outside.transform.position;
    }

    /// <summary>
    /// 获取方向。以外环坐标为起点，指向内环坐标
    /// 用法：直接在Update中调用
    /// </summary>
    public Vector3 GetDir()
    {
        // Returns a zero vector when the inner ring is centred, such as after release, so callers
        // get no direction at rest.
        return (inside.transform.position - outside.transform.position).normalized;
    }

    /// <summary>
    /// 返回以外环为起点，指向内环的向量。
    /// </summary>
    public Vector3 GetDirAndDis()
    {
        // Unlike GetDir, this keeps the length, so callers can scale by how far the ring was
        // dragged.
        return inside.transform.position - outside.transform.position;
    }
}

/*
 * Drifts a cloud left at a speed drawn each frame between speed and speed + 0.1, and moves it to
 * border_right once it passes border_left.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float speed;
    public float border_right=3;
    public float border_left=-3;

    void Update()
    { if (transform.position.x < border_left)
        {
            Vector3 temp=transform.position;
            temp.x = border_right;
            transform.position = temp;
        }
        //这朵云当前位置 - Vector3.right  
        transform.Translate(Vector3.left * Time.deltaTime *Random.Range(speed,speed+0.1f));
    }
   
}

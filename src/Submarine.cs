/*
 * Moves the submarine through the round's phases, read from GameManager._State on each physics
 * step. In Dive it sinks at a fixed speed, steers from touch drags or the A and D keys, stays
 * within the camera's width, and switches to Rise once it reaches GameManager.depth. Prepare plays
 * a periodic shake. Rise starts the net's rise and a tween back up, and the tween's end starts the
 * net's fish count. The switchMap flag slides the submarine off screen and reloads the scene.
 */
using UnityEngine;
using DG.Tweening;

public class Submarine : MonoBehaviour
{
    float speed_dive;
    float speed_rise;
    float speed_move;
    [HideInInspector]
    public bool switchMap = false;
    float shakeTimer = 7f, shakeTimeval = 7f;

    void Start()
    {

        // Touch steering multiplies the finger's pixel delta, so its speed factor is far smaller
        // than the keyboard's units-per-second value.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            speed_dive = 8f;
            speed_rise = 30f;
            speed_move = 0.3f;
        }
        else
        {
            speed_dive = 8f;
            speed_rise = 30f;
            speed_move = 10f;
        }

    }

    void FixedUpdate()
    {
        if (SingletonTemplate<GameManager>.Instance._State == GameState.Dive)
        {
            // Stops any running tween, such as the Prepare shake, so it does not move the hull
            // while the dive translates it.
            transform.DOKill();
            transform.Translate(Vector3.down * Time.fixedDeltaTime * speed_dive);

            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        if (Input.GetTouch(0).deltaPosition.x > 0)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 0);
                        }
                        if (Input.GetTouch(0).deltaPosition.x < 0)
                        {
                            transform.rotation = Quaternion.Euler(0, 180, 0);
                        }
                        // In world space, as the finger moves: the hull may be turned 180° about Y.
                        transform.Translate(new Vector3(Input.GetTouch(0).deltaPosition.x * speed_move * Time.fixedDeltaTime, 0, 0), Space.World);
                    }
                }
            }
            else
            {
                // Translate here is in local space. After the 180° turn about Y, local right
                // points to world left, so the same vector moves the hull left for A and right for
                // D.
                if (Input.GetKey(KeyCode.A))
                {
                    transform.rotation = Quaternion.Euler(0, 180, 0);
                    transform.Translate(new Vector3(speed_move * Time.fixedDeltaTime, 0, 0));
                }
                else if (Input.GetKey(KeyCode.D))
                {
                    transform.rotation = Quaternion.Euler(0, 0, 0);
                   transform.Translate(new Vector3(speed_move * Time.fixedDeltaTime, 0, 0));
                }
            }

            //X轴移动范围控制
            float viewportLeftX = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, -10)).x;
            float viewportRightX = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, -10)).x;

            // The camera's left and right viewport edges in world units, each pulled in by 0.5,
            // keep the hull on screen; at or past either limit, x is snapped to it.
            float minX = viewportLeftX + 0.5f;
            float maxX = viewportRightX - 0.5f;

            if (transform.position.x <= minX)
            {
                Vector3 temp = transform.position;
                transform.position = new Vector3(minX, temp.y, temp.z);
            }
            else if (transform.position.x >= maxX)
            {
                Vector3 temp = transform.position;
                transform.position = new Vector3(maxX, temp.y, temp.z);
            }

            // depth is negative, so this fires once the hull has sunk to or below it.
            if (transform.position.y <= SingletonTemplate<GameManager>.Instance.depth)
            {

                SingletonTemplate<GameManager>.Instance._State = GameState.Rise;
            }
        }

        else if (SingletonTemplate<GameManager>.Instance._State == GameState.Perpare)
        {
            //上下摇晃
            if (shakeTimer >= shakeTimeval)
            {
                // One 2 s shake at 0.3 time scale (about 6.7 s), so it has ended when the next one
                // starts 7 s later. Because shakeTimer starts equal to shakeTimeval, the first
                // Prepare step starts the shake at once.
                transform.DOShakePosition(2f, new Vector3(0.2f, 0.2f, 0f)).SetLoops(1).DOTimeScale(0.3f, 0f);
                shakeTimer = 0;
            }
            else
            {
                // Inside FixedUpdate, Time.deltaTime equals the fixed step, so the timer counts
                // seconds.
                shakeTimer = shakeTimer + Time.deltaTime;
            }
        }

        else if (SingletonTemplate<GameManager>.Instance._State == GameState.Rise)
        {
            // The state is set to CountFish right after these calls start, so this branch runs for
            // one step only. The tween lifts the hull to y -1.5 over 3 seconds before the count
            // starts.
            SingletonTemplate<GameManager>.Instance._net.NetRise();

            transform.DOMoveY(-1.5f, 3f).OnComplete(() =>
            {
                StartCoroutine(SingletonTemplate<GameManager>.Instance._net.CountFish());
            });
            SingletonTemplate<GameManager>.Instance._State = GameState.CountFish;
        }

        // Runs whatever the state is. The hull slides right in world space at 3 units per second,
        // whichever way it faces, and the scene reloads once x reaches 5.
        if (switchMap)
        {
            transform.DOKill();
            transform.Translate(Vector3.right * Time.fixedDeltaTime * 3f, Space.World);
            if (transform.position.x >= 5f)
            {
                SingletonTemplate<GameManager>.Instance.ReloadScene();
            }
        }
    }
}

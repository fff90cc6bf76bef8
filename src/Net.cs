/*
 * Moves and orients the fishing net and settles a finished catch. While diving or counting fish,
 * Update holds the net at the vertical offset from the submarine recorded in Start; while diving,
 * FixedUpdate turns its down side toward the submarine. CountFish, run as a coroutine, closes the
 * net and totals gold and diamonds from the names of fish under Net_Collider into PlayerPrefs. It
 * then animates each fish away with coins, sound and haptics, and finally opens the epic popup or
 * the catch summary.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Net : MonoBehaviour
{
    float offsetY;
    Cloth net_cloth;

    private void Start()
    {
        net_cloth = GetComponentInChildren<Cloth>();
        // Captured once, so the net keeps the gap it had to the submarine at startup.
        offsetY = transform.position.y - SingletonTemplate<GameManager>.Instance._Submarine.transform.position.y;
    }
    void Update()
    {
        if (SingletonTemplate<GameManager>.Instance._State == GameState.Dive || SingletonTemplate<GameManager>.Instance._State == GameState.CountFish)
        {
            FollowSubmarine();
        }
    }

    void FixedUpdate()
    {
        if (SingletonTemplate<GameManager>.Instance._State == GameState.Dive)
        {
            Vector2 dir = SingletonTemplate<GameManager>.Instance._Submarine.transform.position - transform.position;
            // dir runs from net to submarine, so setting up to its negative leaves the net's down
            // side facing the submarine.
            transform.up = -dir;
        }
    }

    //使用相对X轴方向固定为（0，-1，0）的Transform.up时的旋转为X  =  atan(relative_x, relative_y) * Rad2Deg
    //使用相对Y轴方向固定为（-1，0，0）的Transform.right时的旋转为X  =  atan(-relative_y, relative_x) * Rad2Deg

    void FollowSubmarine() 
    {
        Vector2 submarinePos = SingletonTemplate<GameManager>.Instance._Submarine.transform.position;
        transform.position = new Vector3(submarinePos.x, submarinePos.y + offsetY, 0);
    }

    //知道飞机的位置后旋转自己的方向朝向飞机
    void LookAtSubmarine() 
    {
        

        Vector3 relativePos = transform.InverseTransformPoint(SingletonTemplate<GameManager>.Instance._Submarine.transform.position);
        relativePos.Normalize();
        // This is the angle between local up and the submarine. A local offset of (-0.6, 0.8)
        // gives about -36.9, made 36.9 here, and its left dot of 0.6 picks a positive Rotate.
        // Rotate adds to the current rotation instead of setting it.
        float angle = Mathf.Atan2(relativePos.x, relativePos.y) * Mathf.Rad2Deg;
        angle = Mathf.Abs(angle);

        Vector3 left = new Vector3(-1, 0, 0);
        Vector3 right = new Vector3(1, 0, 0);
        float left_dot = Vector3.Dot(relativePos, left);
        float right_dot= Vector3.Dot(relativePos, right);
        if (left_dot >= 0)
        {
            transform.Rotate(0, 0, angle);
        }
        else if (right_dot >= 0)
        {
            transform.Rotate(0, 0, -angle);
        }
        else 
        {
            Debug.LogError("dot有问题");
        }
    }

    public void NetRise() 
    {
        // Replaces any rotation with a half turn about X, turning the net upside down.
        transform.rotation= Quaternion.Euler(new Vector3(180,0,0));
    }

    public IEnumerator RecoverNetShape() 
    {
        // Passing false fades the cloth simulation out over Unity's default half-second
        // interpolation, which the following wait matches.
        net_cloth.SetEnabledFading(false);

        yield return new WaitForSeconds(0.5f);
    }


    public IEnumerator CountFish() 
    {
        PlayerPrefs.SetInt("catchEpicFish", 0);
        int claim_gold = 0;

        // Disabling the collider first keeps new fish from joining while the tally is built.
        transform.Find("Net_Collider").GetComponent<BoxCollider2D>().enabled = false;

        List<GameObject> becatchedFish = new List<GameObject>();  //存储碰撞到的鱼的集合
        int count = (transform.Find("Net_Collider")).transform.childCount;

        for (int i = 0; i < count; i++) 
        {
            becatchedFish.Add((transform.Find("Net_Collider")).transform.GetChild(i).gameObject);
            int levelIndex = int.Parse(becatchedFish[i].gameObject.name.Split('_')[1]);
            claim_gold += SingletonTemplate<GameManager>.Instance.fishAward[levelIndex];

        }

        PlayerPrefs.SetInt("claimGold",claim_gold);


        float claimDiamond = 0;
        for (int i = 0; i < count; i++)
        {
            becatchedFish.Add((transform.Find("Net_Collider")).transform.GetChild(i).gameObject);
            string[] nameParts = (transform.Find("Net_Collider")).transform.GetChild(i).name.Split('_');
            // Example: children Fish_2 and DiamondFish_5 give fishAward[2] + fishAward[5] in gold,
            // and add the PlayerPrefs float stored under key 5 to the diamonds.
            if (nameParts[0] == "DiamondFish")
            {
                claimDiamond+= PlayerPrefs.GetFloat(nameParts[1],0);
            }
        }

        PlayerPrefs.SetFloat("claimDiamond", claimDiamond);


        float timeval = 0;

        // Smaller steps for bigger catches keep the whole sequence short: 40 fish take 2 s, 80
        // take 1.6 s, 200 take 2 s.
        if (count <= 50)
        {
            timeval = 0.05f;
        }
        else if (count > 50 && count <= 100)
        {
            timeval = 0.02f;
        }
        else if (count > 100)
        {
            timeval = 0.01f;
        }


        for (int i = 0; i < count; i++) 
        {
            if (becatchedFish[i].CompareTag("Common"))
            {
                becatchedFish[i].GetComponent<SpriteRenderer>().DOFade(0f, 1f);
                if (becatchedFish[i].transform.childCount != 0)
                {
                    becatchedFish[i].transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0f, 0.5f);
                }
                becatchedFish[i].transform.DOMoveY(becatchedFish[i].transform.position.y + 1f, 0.5f);
            }
            else if (becatchedFish[i].CompareTag("Epic")) 
            {
                becatchedFish[i].GetComponent<GhostSprites>().enabled = false;
                becatchedFish[i].GetComponent<SpriteRenderer>().DOFade(0f, 1f);
                becatchedFish[i].transform.DOMoveY(becatchedFish[i].transform.position.y + 1f, 0.5f);
            }


              //生成钱币
              int levelIndex = int.Parse(becatchedFish[i].gameObject.name.Split('_')[1]);
              int awardItem = SingletonTemplate<GameManager>.Instance.fishAward[levelIndex];


              if (becatchedFish[i].gameObject.CompareTag("Common"))
              {
                  Vector2 goldPos = transform.position;
                  // Coins spawn 1.5 units below the net rather than at each fish. The last
                  // argument is true only for Common fish.
                  goldPos.y -= 1.5f;
                  SingletonTemplate<SpawnManager>.Instance.GenerateGoldEffect(goldPos, awardItem, true,true);
                  SingletonTemplate<AudioManager>.Instance.PlayClip(true);
              }
              else 
              {
                  Vector2 goldPos = transform.position;
                  goldPos.y -= 1.5f;
                  SingletonTemplate<SpawnManager>.Instance.GenerateGoldEffect(goldPos, awardItem, true, false);
                  SingletonTemplate<AudioManager>.Instance.PlayClip(false);
              }

            MultHaptic.HapticMedium();


            yield return new WaitForSeconds(timeval);


        }


        //把鱼身上阴影透明度变为0
        int shadowCount = GameObject.Find("Ghost").transform.childCount;
        for(int i=0;i< shadowCount; i++)
        {
            if (GameObject.Find("Ghost").transform.GetChild(i).gameObject != null) 
            {
                // A zero-second fade drops each shadow's alpha to 0 at once.
                GameObject.Find("Ghost").transform.GetChild(i).GetComponent<SpriteRenderer>().DOFade(0f, 0f);
            }
        }
        

        // The havaEpicFish flag chooses the epic-fish unlock popup; the catch summary shows only
        // when it is not 1.
        if (PlayerPrefs.GetInt("havaEpicFish", 0) == 1)
        {
            SingletonTemplate<UIManager>.Instance.ShowUnlockEpicFishPopups();
        }
        else  //本次没钓到史诗鱼，才弹出统计渔获结果
        {
            SingletonTemplate<UIManager>.Instance.gamePanel.ShowCountFishPanel();
        }

    } 

}

/*
 * Swims a fish back and forth until a net trigger touches it, then attaches it to that net. While
 * free, Update moves it at a random speed and reverses at x = ±2.5. On capture, BeCatched parents
 * the fish to the net and scatters it around the net by game state. It then marks first catches in
 * PlayerPrefs, plays effects, sound and haptics by tag, and sets isCatched so Update stops moving
 * it.
 */
using UnityEngine;
using DG.Tweening;
public class Fish : MonoBehaviour
{
    [HideInInspector]
    public MoveDie _dir;
    private float minSpeed = 0.5f;
    private float maxSpeed = 2f;
    private float speed;
    private bool isCatched;
    void OnEnable()
    {
        // A new speed between 0.5 and 2 units per second is drawn each time the object is enabled.
        speed = Random.Range(minSpeed, maxSpeed);
    }

    // Update is called once per frame
    void Update()
    {
       
        if (!isCatched) 
        {
            if (_dir == MoveDie.Right)
            {
                // Rotating 180 degrees about Y mirrors the sprite toward its travel direction.
                // Movement uses world space, so the rotation does not flip the translation.
                transform.eulerAngles = new Vector3(0, 180, 0);
                transform.Translate(Vector2.right * Time.deltaTime *speed,Space.World);
                if (transform.position.x >= 2.5f)
                {
                    _dir = MoveDie.Left;
                }
                   
            }
            else if (_dir == MoveDie.Left)
            {
                transform.eulerAngles = new Vector3(0, 0 , 0);
                transform.Translate(Vector2.left * Time.deltaTime * speed, Space.World);
                if (transform.position.x <= -2.5f) 
                {
                    _dir = MoveDie.Right;
                }
                   
            }
        }

    }

    private void BeCatched(GameObject net)
    {

        transform.SetParent(net.transform);

        if (SingletonTemplate<GameManager>.Instance._State== GameState.Dive)
        {
            // Example for a net at y = -3: the fish lands between y -3.3 and -2.4, within 0.8
            // either side of the net's x.
            transform.position = new Vector3(net.transform.position.x + Random.Range(-0.8f, 0.8f),net.transform.position.y + 0.2f + Random.Range(-0.5f, 0.4f),0 );
        }
        else if (SingletonTemplate<GameManager>.Instance._State == GameState.Rise) 
        {
             transform.position = new Vector3(net.transform.position.x + Random.Range(-0.8f, 0.8f), net.transform.position.y - 0.4f+ Random.Range(0.4f, 0.9f), 0);
        }

        //判断是否是第一次捕捉到某条鱼
        


        SingletonTemplate<SpawnManager>.Instance.GenerateBecatchedEffect(transform.position);

        if (gameObject.CompareTag("Common")) 
        {
            // The first catch of each object name sets a per-name flag and the shared NewFish
            // flag; later catches of that name leave both alone.
            if (PlayerPrefs.GetInt(string.Format("First{0}",gameObject.name),0) == 0)
            {
                PlayerPrefs.SetInt(string.Format("First{0}", gameObject.name), 1);
                PlayerPrefs.SetInt("NewFish", 1);
            }
              

            SingletonTemplate<AudioManager>.Instance.PlayClip(true);

            //生成钱币
            int levelIndex = int.Parse(gameObject.name.Split('_')[1]);
            // The name must hold an integer after its first underscore, so Fish_3 reads
            // fishAward[3]; a name without one makes the parse fail.
            int awardItem = SingletonTemplate<GameManager>.Instance.fishAward[levelIndex];

            SingletonTemplate<SpawnManager>.Instance.GenerateGoldEffect(transform.position, awardItem,false,true);

            MultHaptic.HapticLight();
        }
        else if (gameObject.CompareTag("Epic"))
        {
            SingletonTemplate<UIManager>.Instance.gamePanel.UpdateEpicFishSignPanel(false);

            if (PlayerPrefs.GetInt(string.Format("First{0}", gameObject.name), 0) == 0)
            {
                PlayerPrefs.SetInt(string.Format("First{0}", gameObject.name), 1);
                PlayerPrefs.SetInt("NewFish", 1);
            }

            SingletonTemplate<AudioManager>.Instance.PlayClip(false);

            gameObject.GetComponent<GhostSprites>().alphaFluctuationOverride = 0.1f;

            MultHaptic.HapticHeavy();
        }


        // Turning the collider off stops further trigger hits on this fish.
        gameObject.GetComponent<BoxCollider2D>().enabled = false;

        isCatched = true;



    }
    // Called when the Collider2D other enters the trigger (2D physics only)
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Net"))
        {
            BeCatched(other.gameObject);
        }
    }
}

/*
 * Builds a dive's world from per-map prefab sets chosen by GameManager.mapNum (1 to 5).
 * GameManager calls GenerateSubmarine in Awake and GenerateEnv in Start, then the depth lines,
 * waves, bubbles, stones and fishes in StartGame. Each of those spaces its objects along negative
 * y down to GameManager.depth and parents them under the "Misc" or "Fishes" objects. Fish
 * generation also reads and writes PlayerPrefs flags that limit rare fish to one per band. The two
 * effect methods place score text and a short-lived catch effect at a caught fish's position.
 */
using UnityEngine;

public class SpawnManager : SingletonTemplate<SpawnManager>
{
    public GameObject depthLine; //深度线
    public GameObject wave; //浪涌
    public GameObject bubble; //气泡
    public GameObject[] env_map; //环境
    public GameObject commonScoreEffect;
    public GameObject becatchedEffect;

    [Header("地图1")]
    [Header("==========")]
    public GameObject submarine_map1;
    public GameObject[] stones_map1;
    public GameObject[] fishesCommon_map1;
    public GameObject[] fishesEpic_map1;

    [Header("地图2")]
    [Header("==========")]
    public GameObject submarine_map2;
    public GameObject[] stones_map2;
    public GameObject[] fishesCommon_map2;
    public GameObject[] fishesEpic_map2;

    [Header("地图3")]
    [Header("==========")]
    public GameObject submarine_map3;
    public GameObject[] stones_map3;
    public GameObject[] fishesCommon_map3;
    public GameObject[] fishesEpic_map3;

    [Header("地图4")]
    [Header("==========")]
    public GameObject submarine_map4;
    public GameObject[] stones_map4;
    public GameObject[] fishesCommon_map4;
    public GameObject[] fishesEpic_map4;

    [Header("地图5")]
    [Header("==========")]
    public GameObject submarine_map5;
    public GameObject[] stones_map5;
    public GameObject[] fishesCommon_map5;
    public GameObject[] fishesEpic_map5;

    /// <summary>
    /// Instantiates the map's submarine prefab, then finds the Submarine and Net in the scene and
    /// stores them on GameManager, where the camera, the dive and StartGame's net call use them.
    /// </summary>
    public void GenerateSubmarine()
    {
        GameObject submarine = null;

        // Only map numbers 1 to 5 select a prefab; the same switch picks stones and fishes below.
        switch (SingletonTemplate<GameManager>.Instance.mapNum)
        {
            case 1:
                submarine = submarine_map1;
                break;
            case 2:
                submarine = submarine_map2;
                break;
            case 3:
                submarine = submarine_map3;
                break;
            case 4:
                submarine = submarine_map4;
                break;
            case 5:
                submarine = submarine_map5;
                break;
        }
        Instantiate(submarine).GetComponentInChildren<Cloth>().ClearTransformMotion();
        SingletonTemplate<GameManager>.Instance._Submarine = FindObjectOfType<Submarine>();
        SingletonTemplate<GameManager>.Instance._net = FindObjectOfType<Net>();
    }

    public void GenerateEnv()
    {
        int mapNum = SingletonTemplate<GameManager>.Instance.mapNum;
        // env_map is zero-based, so map 3 activates element 2 and deactivates every other one.
        for (int i = 0; i < env_map.Length; i++)
        {
            if (i == mapNum - 1)
            {
                env_map[i].SetActive(true);
            }
            else
            {
                env_map[i].SetActive(false);
            }
        }
    }

    public void GenerateDepthLine()
    {
        // depth is negative, and integer division counts whole 15-unit steps. Depth -50 gives 3
        // lines at y -15, -30 and -45, labelled "-15M", "-30M" and "-45M".
        int count = SingletonTemplate<GameManager>.Instance.depth / -15;
        for (int i = 1; i <= count; i++)
        {
            var line = Instantiate(depthLine);
            line.transform.SetParent(GameObject.Find("Misc").transform);
            line.transform.position = new Vector3(-5, i * -15, 0);
            line.GetComponentInChildren<TextMesh>().text = string.Format("{0}M", (i * -15).ToString());
        }

    }

    public void GenerateWave()
    {
        // Places one wave per whole 20 units of depth, each shifted up to 5 units up or down from
        // its step.
        int count = SingletonTemplate<GameManager>.Instance.depth / -20;
        for (int i = 1; i <= count; i++)
        {
            var waveItem = Instantiate(wave);
            waveItem.transform.SetParent(GameObject.Find("Misc").transform);
            waveItem.transform.position = new Vector3(0, i * -20 + Random.Range(-5f, 5f));
        }
    }

    public void GenerateBubble()
    {
        // Places one bubble per whole 10 units of depth, at a random x within ±2.5 and up to 5
        // units off its step in y.
        int count = SingletonTemplate<GameManager>.Instance.depth / -10;
        for (int i = 1; i <= count; i++)
        {
            var bub = Instantiate(bubble);
            bub.transform.SetParent(GameObject.Find("Misc").transform);
            bub.transform.position = new Vector3(Random.Range(-2.5f, 2.5f), i * -10 + Random.Range(-5f, 5f));
        }
    }

    public void GenerateStone()
    {
        GameObject[] stones = null;

        switch (SingletonTemplate<GameManager>.Instance.mapNum)
        {
            case 1:
                stones = stones_map1;
                break;
            case 2:
                stones = stones_map2;
                break;
            case 3:
                stones = stones_map3;
                break;
            case 4:
                stones = stones_map4;
                break;
            case 5:
                stones = stones_map5;
                break;
        }

        // Places one stone per whole 5 units of depth; depth -23 gives 4 stones near y -5 to -20,
        // each jittered by up to 2 units.
        int count = SingletonTemplate<GameManager>.Instance.depth / -5;
        for (int i = 1; i <= count; i++)
        {
            var stone = Instantiate(stones[Random.Range(0, stones.Length)]);
            stone.transform.SetParent(GameObject.Find("Misc").transform);
            // The clone's name begins with its prefab's name, so prefabs prefixed "l_" sit on the
            // left edge at x -2.5 and those prefixed "r_" on the right at 2.5. Any other stone
            // keeps the prefab's position.
            if (stone.name.StartsWith("l_"))
            {
                stone.transform.position = new Vector3(-2.5f, i * -5 + Random.Range(-2f, 2f), 0);
            }
            else if (stone.name.StartsWith("r_"))
            {
                stone.transform.position = new Vector3(2.5f, i * -5 + Random.Range(-2f, 2f), 0);
            }
        }
    }

    public void GenerateFishes()
    {
        GameObject[] fishesCommon = null;
        GameObject[] fishesEpic = null;
        switch (SingletonTemplate<GameManager>.Instance.mapNum)
        {
            case 1:
                fishesCommon = fishesCommon_map1;
                fishesEpic = fishesEpic_map1;
                break;
            case 2:
                fishesCommon = fishesCommon_map2;
                fishesEpic = fishesEpic_map2;
                break;
            case 3:
                fishesCommon = fishesCommon_map3;
                fishesEpic = fishesEpic_map3;
                break;
            case 4:
                fishesCommon = fishesCommon_map4;
                fishesEpic = fishesEpic_map4;
                break;
            case 5:
                fishesCommon = fishesCommon_map5;
                fishesEpic = fishesEpic_map5;
                break;
        }

        PlayerPrefs.SetInt("havaEpicFish", 0);

        // Each band is 21 units deep, matching the colour bands in CameraManager; depth -50 gives
        // two bands, y 0 to -21 and -21 to -42.
        int count = SingletonTemplate<GameManager>.Instance.depth / -21;
        for (int i = 1; i <= count; i++)
        {
            // level is the zero-based band index capped at 9, so bands past the tenth reuse the
            // tenth band's prefabs. It indexes the common array directly and the epic array
            // through levelIndex % 10.
            int level = (i - 1 >= 9) ? 9 : i - 1;
            // Reset for each band, so each band can spawn at most one diamond fish.
            PlayerPrefs.SetInt("IsGenerate", 0);

            bool hasFish = false;
            // One-based position across all maps, ten per map: map 2, band 3 gives 13. The band
            // gets a diamond fish only if this value appears in leastDiamondFishLevel.
            int globalLevel = (SingletonTemplate<GameManager>.Instance.mapNum - 1) * 10 + i;

            if (SingletonTemplate<GameManager>.Instance.leastDiamondFishLevel.Count != 0)
            {
                foreach (var leastDiamondfishlevel in SingletonTemplate<GameManager>.Instance.leastDiamondFishLevel)
                {
                    if (leastDiamondfishlevel == globalLevel)
                    {
                        hasFish = true;
                    }
                }
            }

            // A zero-based counterpart. For example, map 2, band 3 gives 12, and levelIndex % 10
            // equals level.
            int levelIndex = (SingletonTemplate<GameManager>.Instance.mapNum - 1) * 10 + level;

            int commonNum = 0;
            // Both branches pick 12 to 20 common fish, since the int Random.Range excludes 21.
            if (level < 5)
            {
                commonNum = Random.Range(12, 21);
            }
            else
            {
                commonNum = Random.Range(12, 21);
            }

            for (int j = 0; j < commonNum; j++)
            {
                // Runs on the first pass through the loop when hasFish is set; IsGenerate then
                // blocks it for the rest of this band.
                if (hasFish && PlayerPrefs.GetInt("IsGenerate", 0) == 0)
                {
                    GameObject _diamondFish = Instantiate(fishesEpic[levelIndex % 10]);
                    _diamondFish.transform.SetParent(GameObject.Find("Fishes").transform);
                    // The float Random.Range here spans the band from its bottom to 1.5 units
                    // below its top; band 1 gives -21 to -1.5.
                    _diamondFish.transform.position = new Vector3(Random.Range(-2f, 2f), Random.Range(-21 * i, -21 * (i - 1) - 1.5f));
                    // Diamond fish names use levelIndex + 1, while epic and common names use
                    // levelIndex.
                    _diamondFish.name = string.Format("DiamondFish_{0}", (levelIndex + 1).ToString());
                    if (Random.Range(0, 2) == 0)
                    {
                        _diamondFish.GetComponent<Fish>()._dir = MoveDie.Left;
                    }
                    else
                    {
                        _diamondFish.GetComponent<Fish>()._dir = MoveDie.Right;
                    }
                    SingletonTemplate<UIManager>.Instance.gamePanel.UpdateEpicFishSignPanel(true);
                    PlayerPrefs.SetInt("IsGenerate", 1);
                }
                // An epic fish appears only when GameManager.havaEpicFish is set, the player's
                // level equals levelIndex + 1, and the persistent EpicFish_ flag for this index is
                // still 0. The flag is set to 1 right after, so later passes and later dives never
                // spawn it again.
                if (SingletonTemplate<GameManager>.Instance.havaEpicFish && PlayerPrefs.GetInt("EpicFish_" + levelIndex.ToString(), 0) == 0 && SingletonTemplate<GameManager>.Instance.level == levelIndex + 1)
                {
                    GameObject _fish = Instantiate(fishesEpic[levelIndex % 10]);
                    _fish.transform.SetParent(GameObject.Find("Fishes").transform);
                    _fish.transform.position = new Vector3(Random.Range(-2f, 2f), Random.Range(-21 * i, -21 * (i - 1) - 1.5f));
                    _fish.name = string.Format("EpicFish_{0}", levelIndex.ToString());
                    if (Random.Range(0, 2) == 0)
                    {
                        _fish.GetComponent<Fish>()._dir = MoveDie.Left;
                    }
                    else
                    {
                        _fish.GetComponent<Fish>()._dir = MoveDie.Right;
                    }
                    // Marks in PlayerPrefs that this dive has an epic fish; the key is cleared to
                    // 0 before the band loop.
                    if (PlayerPrefs.GetInt("EpicFish_" + levelIndex.ToString(), 0) == 0)
                    {
                        PlayerPrefs.SetInt("havaEpicFish", 1);
                    }
                    PlayerPrefs.SetInt("EpicFish_" + levelIndex.ToString(), 1);
                    SingletonTemplate<UIManager>.Instance.gamePanel.UpdateEpicFishSignPanel(true);
                }

                // Every pass adds one common fish from the band's prefab. Its y bounds are 1.5
                // below the band's top and 1 above its bottom, which gives -1.5 and -20 for band
                // 1.
                GameObject go = Instantiate(fishesCommon[level]);
                go.transform.SetParent(GameObject.Find("Fishes").transform);
                go.transform.position = new Vector3(Random.Range(-2f, 2f), Random.Range(-21 * (i - 1) - 1.5f, -21 * i + 1));
                go.name = string.Format("CommonFish_{0}", levelIndex.ToString());
                if (Random.Range(0, 2) == 0)
                {
                    go.GetComponent<Fish>()._dir = MoveDie.Left;
                }
                else
                {
                    go.GetComponent<Fish>()._dir = MoveDie.Right;
                }

                if (go.GetComponentInChildren<Animator>() != null)
                {
                    // Gives each animated fish its own playback speed, from 0.2 to 1.
                    go.GetComponentInChildren<Animator>().speed = Random.Range(0.2f, 1f);
                }
            }
        }

    }

    /// <summary>
    /// Only common fish get an effect. The text is created under "Canvas", moved under "ItemUI",
    /// and placed at the screen point of the catch, showing "$25" for 25 coins. isCountFish is
    /// passed on to its GoldEffect.
    /// </summary>
    public void GenerateGoldEffect(Vector2 becatchedPos, int fishGold, bool isCountFish, bool isCommonFish = true)
    {
        if (isCommonFish)
        {
            var effect = Instantiate(commonScoreEffect, GameObject.Find("Canvas").transform);
            effect.transform.SetParent(GameObject.Find("ItemUI").transform);
            effect.transform.position = Camera.main.WorldToScreenPoint(becatchedPos);
            effect.GetComponent<UnityEngine.UI.Text>().text = string.Format("${0}", fishGold.ToString());
            effect.GetComponent<GoldEffect>().isCountFish = isCountFish;
        }
    }

    /// <summary>
    /// Spawns the catch effect at the fish's world position and destroys it 0.5 seconds later.
    /// </summary>
    public void GenerateBecatchedEffect(Vector2 becatchedPos)
    {
        var effect = Instantiate(becatchedEffect);
        effect.transform.position = becatchedPos;
        Destroy(effect, 0.5f);
    }
}

/*
 * Runs a rising-bubble effect for as long as the component lives: Start begins it and OnDestroy
 * stops it. Each of eight loops spawns five PaoPaoUp prefabs under ScreenEffectPanelTransform,
 * then waits 1 s, giving about 40 bubbles over 8 s. StopAnim kills the sequence by its id and
 * destroys spawned children that carry CoinFallingOnUI.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace CommonLibrary.Utils
{
    public class PaoPaoUpPanel : MonoBehaviour
    {
        /// <summary>
        /// This is the same id string as in FallingDownPanel, so DOTween.Kill in either class stops
        /// the sequences started by both.
        /// </summary>
        public const string animName = "FallingDownPanel";

        public Transform ScreenEffectPanelTransform;

        void Start()
        {
            StartAnim();
        }

        void OnDestroy()
        {
            StopAnim();
        }

        public void StartAnim()
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendCallback(() =>
            {
                for (int i = 0; i < 5; i++)
                {
                    GameObject goPrefab =
                        Instantiate(Resources.Load("UI/Prefabs/Widget/PaoPaoUp")) as GameObject;
                    // Random.value lies in [0, 1], so each bubble gets a scale of 0.6 or 0.8 with
                    // about even odds.
                    if (UnityEngine.Random.value > 0.5f)
                    {
                        goPrefab.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                    }
                    else
                    {
                        goPrefab.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    }

                    goPrefab.transform.SetParent(ScreenEffectPanelTransform, false);
                }
            });
            sequence.AppendInterval(1f);
            sequence.SetLoops(8);
            sequence.SetId(animName);
            sequence.SetTarget(ScreenEffectPanelTransform);
        }


        public void StopAnim()
        {
            DOTween.Kill(animName);
            var count = ScreenEffectPanelTransform.childCount;
            // The count is read once before the loop. Each child destroyed with DestroyImmediate
            // leaves at once, so GetChild(0) moves on to the next one.
            for (int i = 0; i < count; i++)
            {
                var groundCoin = ScreenEffectPanelTransform.GetChild(0).GetComponent<CoinFallingOnUI>();
                if (groundCoin != null)
                {
                    groundCoin.StopAnim();
                    DestroyImmediate(groundCoin.gameObject);
                }
            }
        }
    }
}

/*
 * Plays a falling-coin effect. StartAnim queues a DOTween sequence that spawns five
 * FallingDownCoin prefabs under ScreenEffectPanelTransform, waits 0.5 s and repeats eight times,
 * giving about 40 coins over 4 s. StopAnim kills the sequence by its id and destroys the spawned
 * coins.
 */
using DG.Tweening;
using UnityEngine;

namespace CommonLibrary.Utils
{
    public class FallingDownPanel : MonoBehaviour
    {
        public const string animName = "FallingDownPanel";

        public Transform ScreenEffectPanelTransform;

        public void StartAnim()
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendCallback(() =>
            {
                for (int i = 0; i < 5; i++)
                {
                    GameObject goPrefab =
                        Instantiate(Resources.Load("UI/Prefabs/Widget/FallingDownCoin")) as GameObject;
                    goPrefab.transform.SetParent(ScreenEffectPanelTransform, false);
                }
            });
            sequence.AppendInterval(0.5f);
            sequence.SetLoops(8);
            // The id lets StopAnim stop the sequence through DOTween.Kill without keeping a
            // reference to it.
            sequence.SetId(animName);
            sequence.SetTarget(ScreenEffectPanelTransform);
        }

        public void StopAnim()
        {
            DOTween.Kill(animName);
            var count = ScreenEffectPanelTransform.childCount;
            // DestroyImmediate removes each destroyed child at once, so GetChild(0) then returns
            // the next one. The count is read before the loop starts.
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

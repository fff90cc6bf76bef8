/*
 * Places a treasure box on an empty, unlocked pit, but only when no box is counted as present, by
 * running a repeating coroutine. Each pass of BoxAwardIntervalLoop calls CheckAndShowBoxAward.
 * That method needs Init to have supplied both panels, the highest unlocked fish level to be at
 * least 5 and no box to be present. It then asks the pit found by FindCanShowBoxPitObj to show a
 * box. CombinePanelBoxAward reports back through RemoveBoxCount and StartIntervalCountDown when
 * its box is collected.
 */
using System.Collections;
using CommonLibrary.Utils;
using UnityEngine;

namespace FishGame.UI.Widget
{
    public class CombinePanelBoxAwardManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the most recently awoken instance wins and GetInstance returns null
        /// until one has awoken.
        /// </summary>
        private static CombinePanelBoxAwardManager instance;

        private const string TAG = "CombinePanelBoxAwardManager:";

        private Transform pitPanel;
        private Transform fishPanel;

        /// <summary>
        /// Number of boxes on the board. The ShowBoxAward callback increments it and RemoveBoxCount
        /// decrements it.
        /// </summary>
        private int boxAwardCount;

        public static CombinePanelBoxAwardManager GetInstance()
        {
            return instance;
        }

        private void Awake()
        {
            instance = this;
        }

        public void Init(Transform pitPanel, Transform fishPanel)
        {
            this.pitPanel = pitPanel;
            this.fishPanel = fishPanel;
        }

        public void RemoveBoxCount()
        {
            boxAwardCount--;
            // Clamping at zero means an extra removal cannot offset a later show. Without it, two
            // removals followed by one show would leave 0 and allow a second box.
            if (boxAwardCount < 0)
            {
                boxAwardCount = 0;
            }
        }

        public int GetBoxCount()
        {
            return boxAwardCount;
        }

        private void CheckAndShowBoxAward()
        {
            // Returns quietly until Init has been called with both panels.
            if (pitPanel == null || fishPanel == null)
            {
                return;
            }

            // Boxes only appear once fish level 5 has been unlocked.
            if (PlayerPrefsUtils.GetMaxUnLockFishLevel() < 5)
            {
                Debug.Log(TAG + "当前等级小于5级");
                return;
            }

            if (boxAwardCount > 0)
            {
                Debug.Log(TAG + "当前已存在宝箱，数量为：" + boxAwardCount);
                return;
            }

            var findObj = FindCanShowBoxPitObj();
            if (null != findObj)
            {
                findObj.GetComponent<CombinePanelBoxAward>().ShowBoxAward((isSuccess) =>
                {
                    if (!isSuccess) return;
                    boxAwardCount++;
                    Debug.Log(TAG + "添加宝箱成功，当前数量为：" + boxAwardCount);
                });
            }
            else
            {
                Debug.Log(TAG + "没有坑位,10s后重试");
                // With no free pit, RestartIntervalCountDown runs later and restarts the loop,
                // which checks again right away.
                Invoke(nameof(RestartIntervalCountDown), 15f);
            }
        }

        /// <summary>
        /// Walks the fish slots in child order, treating an inactive fish object as an empty slot.
        /// For each empty slot it scans the pits for one with the same index that is unlocked and
        /// has no box, and returns the first match. For example, if fish slot 3 is inactive and pit
        /// 3 is unlocked and boxless, pit 3 is returned. Every child must carry the index
        /// components, and every pit must also carry CombinePanelBoxAward, or GetComponent yields
        /// null and this throws.
        /// </summary>
        private GameObject FindCanShowBoxPitObj()
        {
            int fishPanelCount = fishPanel.childCount;
            for (int i = 0; i < fishPanelCount; i++)
            {
                Transform fishPanelTrans = fishPanel.GetChild(i);
                GameObject fishObj = fishPanelTrans.gameObject;
                if (fishObj.activeSelf) continue;
                int fishIndex = fishPanelTrans.GetComponent<CombineFishIndex>().GetIndex();

                for (int j = 0; j < pitPanel.childCount; j++)
                {
                    Transform pitPanelTrans = pitPanel.GetChild(j);
                    GameObject pitObj = pitPanelTrans.gameObject;
                    int pitIndex = pitPanelTrans.GetComponent<CombinePanelIndex>().GetIndex();
                    if (fishIndex == pitIndex && !pitPanelTrans.GetComponent<CombinePanelIndex>().IsLock() &&
                        !pitPanelTrans.GetComponent<CombinePanelBoxAward>().IsBoxAwardShowing())
                    {
                        return pitObj;
                    }
                }
            }

            return null;
        }

        private void RestartIntervalCountDown()
        {
            // Stopping by name only affects coroutines started by name, which is how
            // StartIntervalCountDown starts this one.
            StopCoroutine(nameof(BoxAwardIntervalLoop));
            StartIntervalCountDown();
        }

        public void StartIntervalCountDown(bool isShowImmediately = true)
        {
            // Once the remaining diamond-box count is zero or below, no loop is started. A loop
            // that is already running is not stopped here.
            if (Constant.AppConst.pitBoxDiamondCount <= 0) return;

            StopCoroutine(nameof(BoxAwardIntervalLoop));
            // Stopping first keeps a single loop running; the flag is passed to the coroutine as
            // its argument.
            StartCoroutine(nameof(BoxAwardIntervalLoop), isShowImmediately);
        }

        private IEnumerator BoxAwardIntervalLoop(bool isShowImmediately = true)
        {
            while (true)
            {
                if (isShowImmediately)
                {
                    CheckAndShowBoxAward();
                }

                // Only the first pass can skip the check. DismissBox passes false, so after a box
                // is collected the next one waits a full interval.
                isShowImmediately = true;
                yield return new WaitForSeconds(Constant.AppConst.combinePanelBoxAwardInterval);
            }
        }
    }
}

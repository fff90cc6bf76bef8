/*
 * Holds a fish slot's index, copied from the inspector value in Awake; CombinePanelBoxAwardManager
 * matches it against pit indexes to find an empty pit.
 */
using UnityEngine;

namespace FishGame.UI.Widget
{
    public class CombineFishIndex : MonoBehaviour
    {
        public int initIndex;
        private int currentIndex;

        private void Awake()
        {
            currentIndex = initIndex;
        }

        public int GetIndex()
        {
            return currentIndex;
        }

        public void SetIndex(int newIndex)
        {
            currentIndex = newIndex;
        }
    }
}

/*
 * Horizontal direction value for a fish: Left or Right.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{ 
    public enum FishDirection
    {
        Left,
        Right
    }
}

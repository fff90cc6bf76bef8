/*
 * Keeps fish inside the rectangular map stored in mapData and matches each fish's sprite
 * orientation to its heading. Callers pass a fish transform to CheckMaxRange after moving it. That
 * call clamps the position, re-orients the sprite and, at an edge, turns the fish around.
 */
using System;
using Base;
using UnityEngine;
using UnityEngine.UI;
using Scenes.Data;

namespace Scenes.Map
{
    public class MapManager : SingletonTemplate<MapManager>
    {
        public MapData mapData;
        
        /// <summary>
        /// For example, with panelXMax 10 an x of 12 is clamped to 10, which counts as an edge, so
        /// with isAutoTurnDir the z rotation turns by 180 degrees. SetFishDirection runs before the
        /// turn, so the scale reflects the old heading until the next call.
        /// </summary>
        public void CheckMaxRange(Transform transform, bool isAutoTurnDir = true)
        {
            // 设置边界限制
            var position = transform.position;
            position.x = Mathf.Clamp(transform.position.x, -mapData.panelXMax, mapData.panelXMax);
            position.y = Mathf.Clamp(transform.position.y, -mapData.panelYMax, mapData.panelYMax);
            transform.position = position;
            SetFishDirection(transform);
            if (isAutoTurnDir)
            {
                if (transform.position.x >= mapData.panelXMax
                    || transform.position.x <= -mapData.panelXMax
                    || transform.position.y >= mapData.panelYMax
                    || transform.position.y <= -mapData.panelYMax)
                {
                    transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z - 180);
                }
            }
        }
        
        /// <summary>
        /// A fish rotated toward the right would show its sprite upside down, so its y scale is
        /// made negative to mirror it, while left-facing fish get a positive y. With scaleValue 0
        /// the magnitudes are kept; otherwise every axis takes scaleValue, e.g. 0.5 facing right
        /// gives (0.5, -0.5, 0.5).
        /// </summary>
        public void SetFishDirection(Transform transform, float scaleValue = 0)
        {
            if (GetFishDirection(transform) == FishDirection.Right)
            {
                // 向右
                var localScale = transform.localScale;
                localScale = new Vector3(scaleValue == 0 ? localScale.x : scaleValue,
                    scaleValue == 0 ? -Math.Abs(localScale.y) : -scaleValue, scaleValue == 0 ? localScale.z : scaleValue);
                transform.localScale = localScale;
            }
            else
            {
                // 向左
                var localScale = transform.localScale;
                localScale = new Vector3(scaleValue == 0 ? localScale.x : scaleValue,
                    scaleValue == 0 ? Math.Abs(localScale.y) : scaleValue, scaleValue == 0 ? localScale.z : scaleValue);
                transform.localScale = localScale;
            }
        }

        /// <summary>
        /// eulerAngles.z lies in [0, 360). Values strictly between 90 and 270 count as Right, and
        /// everything else, including exactly 90 and 270, counts as Left.
        /// </summary>
        public FishDirection GetFishDirection(Transform objTransform)
        {
            var direction = FishDirection.Left;
            if (objTransform.rotation.eulerAngles.z > 90 && objTransform.rotation.eulerAngles.z < 270)
            {
                direction = FishDirection.Right;
            }

            return direction;
        }
    }
}

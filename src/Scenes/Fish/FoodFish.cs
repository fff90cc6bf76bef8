/*
 * Moves one food fish in world space around the player. Start finds the Player-tagged object, and
 * InitWithLevel sets the sprite, scale and speed from the level and lets MapManager orient the
 * fish. Each frame the fish wanders, turning at a rate that alternates between zero and a random
 * value. While it is farther from the player than the camera range, it is periodically moved back
 * beside the player. MapManager then clamps its position to the map.
 */
using System;
using Scenes.Constant;
using Scenes.Data;
using Scenes.Map;
using Scenes.Utils;
using UnityEngine;
using Random = System.Random;

namespace Scenes.Fish
{
    public class FoodFish : MonoBehaviour
    {
        public FoodFishData foodFishData;

        //移动进度刷新时间
        public float rotateTimerInterval = 1f;
        
        //渔夫位置检查时间
        public float posTimerInterval = 2f;

        private GameObject playerObj;

        //转向角度
        private float _rotateDegree = 20f;

        // Start is called before the first frame update
        void Start()
        {
            playerObj = GameObject.FindWithTag(TagConst.playerTag);
            // A random first delay of 1 to 5 s spreads the relocations of different fish across
            // frames.
            posTimerInterval = UnityEngine.Random.Range(1f, 5f);
        }

        private float scaleValue = 0.2f;

        private float speed = 4f;

        private int groupId;
        
        /// <summary>
        /// 初始化鱼
        /// </summary>
        /// <param name="level"></param>
        public void InitWithLevel(int level, int groupId)
        {
            this.level = level;
            this.groupId = groupId;
            var spriteRender = gameObject.GetComponent<SpriteRenderer>();
            // Throws KeyNotFoundException for levels outside 1 to 50, the keys of
            // ImgConst.fishPic.
            spriteRender.sprite = Resources.Load<Sprite>(ImgConst.fishPic[level]);

            //计算鱼的大小与移动速度
            scaleValue = ValueUtils.GetFoodScaleWithLevel(level);
            speed = ValueUtils.GetFoodSpeedWithLevel(level);
            
            var mapManager = MapManager.Instance;
            mapManager.SetFishDirection(transform, scaleValue);
        }

        private int level;

        void Update()
        {
            // Start looks for the player only once, so a fish created when no Player-tagged object
            // exists never moves.
            if (playerObj == null)
            {
                return;
            }

            //根据摄像头的范围判断食物是否显示，
            Vector3 cam = Camera.main.transform.position;
            Vector3 leftDown = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -cam.z));
            Vector3 rightTop = Camera.main.ScreenToWorldPoint(new Vector3(
                Screen.width, Screen.height, -cam.z));
            // Half the visible world height plus a margin. With the camera at the origin showing y
            // from -5 to 5, camRange = (5 - (-5)) / 2 + 0.5 = 5.5.
            float camRange = (rightTop.y - leftDown.y) / 2 + 0.5f;
            //相机区域之外则重定位，否则鱼保持自动游动
            if (Vector2.Distance(playerObj.transform.position, transform.position) > camRange)
            {
                // The countdown runs only while the fish is out of range, so a fish that comes
                // back into range keeps its remaining time.
                posTimerInterval -= Time.deltaTime;
                if (posTimerInterval <= 0)
                {
                    posTimerInterval = UnityEngine.Random.Range(1f, 5f);
                    // The fish is placed camRange units along the player's negative right axis,
                    // which is to the left of an unrotated player at about the edge of the view.
                    transform.position = playerObj.transform.position - playerObj.transform.right * camRange;
                }
                AutoMove();
            }
            else
            {
                AutoMove();
            }

            MapManager.Instance.CheckMaxRange(transform, true);
        }
        

        private void AutoMove()
        {
                
            rotateTimerInterval -= Time.deltaTime;
            if (rotateTimerInterval <= 0)
            {
                rotateTimerInterval = UnityEngine.Random.Range(1f, 3f);
                // A non-zero rate becomes 0 for straight swimming, and 0 becomes a random rate
                // from the asset range. Straight and turning stretches therefore alternate every 1
                // to 3 s.
                _rotateDegree = Math.Abs(_rotateDegree) > 0f ? 0f : UnityEngine.Random.Range(foodFishData.rotateDegreeMin, foodFishData.rotateDegreeMax);
            }

            var myTransform = transform;
            myTransform.Rotate(Vector3.forward * (Time.deltaTime * _rotateDegree));
            // The fish moves along its negative right axis in world space, so the rotation just
            // applied changes its heading.
            transform.Translate(-myTransform.right * (Time.deltaTime * speed), Space.World);
        }

        public int GetGroupId()
        {
            return groupId;
        }
        
        
        public int getLevel()
        {
            return level;
        }

        public double GetExp()
        {
            // Experience is derived from the level through ValueUtils rather than stored on the
            // fish.
            return ValueUtils.GetExpWithLevel(level);
        }
    }
}

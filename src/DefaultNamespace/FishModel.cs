/*
 * Holds one pond fish's settings: level, name, coin interval and cost, bonus type and top-level
 * type. FishMove copies it field by field, and a topLevelFishType of 0 means the normal level
 * picture is used.
 */
using Constant;

namespace DefaultNamespace
{
    public class FishModel
    {
        //等级
        public int level { set; get; }
        
        //名称
        public string name { set; get; }
        
        //生产金币间隔
        public double produceCoinsInterval { set; get; }
        
        //生成所需金币值
        public double productNeedCoins { set; get; }
        
        //加成类型
        public FishAddType fishAddType { set; get; }

        //鱼的顶级属性类型
        public int topLevelFishType { set; get; }

        public FishModel()
        {
            
        }

        public FishModel(int level, string name, double produceCoinsInterval, double productNeedCoins,
            FishAddType fishAddType, int topLevelFishType = 0)
        {
            this.level = level;
            this.name = name;
            this.produceCoinsInterval = produceCoinsInterval;
            this.productNeedCoins = productNeedCoins;
            this.fishAddType = fishAddType;
            // The default of 0 for topLevelFishType selects the ordinary picture in
            // FishMove.UpdateFishImg.
            this.topLevelFishType = topLevelFishType;
        }
    }
    
    
}

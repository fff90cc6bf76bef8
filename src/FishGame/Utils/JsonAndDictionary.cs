/*
 * Thin wrappers over Newtonsoft.Json's JsonConvert that convert int-to-double dictionaries,
 * FishModel and FishSyncModel lists, and int lists to and from JSON strings. Dictionary keys are
 * written as JSON property names, so a key of 1 with value 2.5 becomes {"1":2.5} and is parsed
 * back to the int key 1. The two ListToJson overloads are chosen by the list's element type at
 * compile time.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using DefaultNamespace;

namespace FishGame.Utils
{
    public class JsonAndDictionary
    {
        //2.字典转json
        public static string DictionaryToJson(Dictionary<int, double> myDic)
        {
            return JsonConvert.SerializeObject(myDic);
        }

        //3.json转字典
        public static Dictionary<int, double> JsonToDictionary(string jsonStr)
        {
            return JsonConvert.DeserializeObject<Dictionary<int, double>>(jsonStr);
        }

        //2.列表转json
        public static string ListToJson(List<FishModel> fishList)
        {
            return JsonConvert.SerializeObject(fishList);
        }

        //3.json转列表
        public static List<FishModel> JsonToList(string jsonStr)
        {
            return JsonConvert.DeserializeObject<List<FishModel>>(jsonStr);
        }

        public static string ListToJson(List<FishSyncModel> syncList)
        {
            return JsonConvert.SerializeObject(syncList);
        }

        public static string FastAddFishListToJson(List<int> syncList)
        {
            return JsonConvert.SerializeObject(syncList);
        }

        public static List<int> FastAddFishJsonToList(string jsonStr)
        {
            return JsonConvert.DeserializeObject<List<int>>(jsonStr);
        }
    }
}

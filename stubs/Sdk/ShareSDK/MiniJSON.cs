// Stand-in for ShareSDK's MiniJSON: hands on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace cn.sharesdk.unity3d
{
    public class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return JsonConvert.SerializeObject(json);
        }
    }
}

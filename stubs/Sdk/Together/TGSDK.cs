// Stand-in for the Together (TGSDK) ad and analytics SDK: ads are always filled; a shown ad reports shown, then
// closed with its award; counters stay on the device.
using System;
using Sdk;

namespace Together
{
    public class TGSDK
    {
        // The ad network name that the callbacks pass as their second argument.
        private const string AdName = "TGSDK";

        public static Action<string> PreloadAdSuccessCallback;
        public static Action<string> PreloadAdFailedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        public static void Initialize(string appid)
        {
        }

        /// <summary>
        /// Reports success on the next frame, so callbacks assigned right after this call still hear it.
        /// </summary>
        public static void PreloadAd()
        {
            SdkCallbacks.Post(() => PreloadAdSuccessCallback?.Invoke(""));
        }

        public static bool CouldShowAd(string sceneid)
        {
            return true;
        }

        /// <summary>
        /// The ad shows on the next frame and is watched to the end and closed on the frame after, with the award.
        /// The callbacks are read when they fire, so the latest assignment hears the result.
        /// </summary>
        public static void ShowAd(string sceneid)
        {
            SdkCallbacks.Post(() =>
            {
                AdShowSuccessCallback?.Invoke(sceneid, AdName);
                SdkCallbacks.Post(() => AdCloseCallback?.Invoke(sceneid, AdName, true));
            });
        }

        public static void SendCounter(string name, string metaData)
        {
        }
    }
}

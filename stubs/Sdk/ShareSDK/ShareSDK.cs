// Stand-in for ShareSDK (cn.sharesdk.unity3d): sign-in answers with a test WeChat user from the environment, a share
// succeeds; results reach the handlers on the next frame, as the native side's messages would.
using System;
using System.Collections;
using Sdk;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;

        private int _reqID;

        public int Authorize(PlatformType platform)
        {
            var reqID = ++_reqID;
            // Unlike the real SDK, which opens the platform's sign-in and can answer Fail or
            // Cancel, this always answers Success with the test user on the next frame.
            SdkCallbacks.Post(() => authHandler?.Invoke(reqID, ResponseState.Success, platform, TestUser()));
            return reqID;
        }

        public int GetUserInfo(PlatformType platform)
        {
            var reqID = ++_reqID;
            SdkCallbacks.Post(() => showUserHandler?.Invoke(reqID, ResponseState.Success, platform, TestUser()));
            return reqID;
        }

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            var reqID = ++_reqID;
            // The content is ignored and nothing is posted, where the real SDK shares through the
            // platform; Success always comes back with an empty table.
            SdkCallbacks.Post(() => shareHandler?.Invoke(reqID, ResponseState.Success, platform, new Hashtable()));
            return reqID;
        }

        /// <summary>
        /// The signed-in WeChat user: WECHAT_OPENID, WECHAT_NICKNAME and WECHAT_HEADIMGURL, read on each call.
        /// </summary>
        private static Hashtable TestUser()
        {
            return new Hashtable
            {
                {"openid", Setting("WECHAT_OPENID", "test-wechat-openid")},
                {"nickname", Setting("WECHAT_NICKNAME", "微信测试用户")},
                {"headimgurl", Setting("WECHAT_HEADIMGURL", "")}
            };
        }

        private static string Setting(string name, string defaultValue)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }

    public enum PlatformType
    {
        WeChat = 22,
        WeChatMoments = 23
    }

    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3
    }

    public class ContentType
    {
        public const int Text = 1;
        public const int Image = 2;
    }

    public class ShareContent
    {
        private readonly Hashtable _shareParams = new Hashtable();

        public void SetText(string text)
        {
            _shareParams["text"] = text;
        }

        public void SetImageUrl(string imageUrl)
        {
            _shareParams["imageUrl"] = imageUrl;
        }

        public void SetShareType(int type)
        {
            _shareParams["type"] = type;
        }
    }
}

/*
 * Wraps ShareSDK for WeChat login and sharing behind one shared instance. Login stores the
 * caller's success and failure callbacks, binds this class's handlers to the ShareSDK component on
 * the main camera, and starts authorization. A successful authorization asks for user info, and
 * that reply becomes a WeChatUserInfoEntity for the success callback, while a failed or cancelled
 * step at either stage calls the failure callback instead. The share methods reuse the same
 * component.
 */
using System;
using System.Collections;
using Constant;
using cn.sharesdk.unity3d;
using LitJson;
using UnityEngine;

namespace CommonLibrary.Utils.LoginUtils
{
    public class WeChatSDKManager
    {
        private WeChatSDKManager()
        {
        }

        /// <summary>
        /// One instance serves the whole program. It is created by Nested's static field
        /// initializer, which the CLR runs once, and the private constructor keeps other code from
        /// making another.
        /// </summary>
        public static WeChatSDKManager Instance => Nested.instance;

        private class Nested
        {
            internal static readonly WeChatSDKManager instance = new WeChatSDKManager();
        }


        /// <summary>
        /// SDK实例用于管理授权、分享、获取用户信息等功能
        /// </summary>
        private ShareSDK _ssdk;

        private void Awake()
        {
        }


        /// <summary>
        /// 检查SDK是否存在
        /// </summary>
        private void CheckSDKInit()
        {
            // The component is looked up again on every call, so it must be on the main camera's
            // GameObject whenever login or sharing runs.
            _ssdk = Camera.main.gameObject.GetComponent<ShareSDK>();
        }

        /// <summary>
        /// Only the latest Login's callbacks are kept. A second Login before the first finishes
        /// replaces both, so the earlier caller is never called back.
        /// </summary>
        private Action<WeChatUserInfoEntity> successAction;
        private Action failedAction;

        public void Login(Action<WeChatUserInfoEntity> successAction, Action failedAction)
        {
            this.successAction = successAction;
            this.failedAction = failedAction;
            CheckSDKInit();

            //重新绑定微信登录和获取用户消息的回调方法
            _ssdk.authHandler = AuthResultHandler;
            _ssdk.showUserHandler = GetUserInfoResultHandler;
            _ssdk.Authorize(PlatformType.WeChat);
        }


        private void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            // Success does not yet finish login. It only triggers GetUserInfo, whose reply arrives
            // in GetUserInfoResultHandler through the showUserHandler bound in Login.
            if (state == ResponseState.Success)
            {
                //授权成功 获取用户信息
                _ssdk.GetUserInfo(PlatformType.WeChat);
                Debug.Log("authorize success !");
            }
            else if (state == ResponseState.Fail)
            {
                //授权失败
                Debug.Log("fail! error code = " + result["error_code"] +
                          "; error msg = " + result["error_msg"]);
                failedAction?.Invoke();
            }
            else if (state == ResponseState.Cancel)
            {
                //用户取消授权
                Debug.Log("cancel !");
                failedAction?.Invoke();
            }
        }

        private void GetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (state == ResponseState.Success)
            {
                //获得用户信息 如果是微信平台获得的用户信息最好在回调方法中调用注册微信的方法，保证开发者服务器能接受到获取的用户信息
                Debug.Log("get user info result :");
                Debug.Log(MiniJSON.jsonEncode(result));
                // A key missing from the reply gives null, since Hashtable returns null for absent
                // keys; the casts expect string values.
                var openId = (string) result["openid"];
                var nickname = (string) result["nickname"];
                var avatarURL = (string) result["headimgurl"];
                var wechat = new WeChatUserInfoEntity(openId, nickname, avatarURL);
                successAction?.Invoke(wechat);
            }
            else if (state == ResponseState.Fail)
            {
                Debug.Log("fail! error code = " + result["error_code"] +
                          "; error msg = " + result["error_msg"]);
                failedAction?.Invoke();
            }
            else if (state == ResponseState.Cancel)
            {
                Debug.Log("cancel !");
                failedAction?.Invoke();
            }
        }

        /// <summary>
        ///  微信好友分享
        /// </summary>
        public void ShareWithWeChat(string str)
        {
            CheckSDKInit();
            ShareContent content = new ShareContent();
            content.SetText(str);
            content.SetShareType(ContentType.Text);

            _ssdk.ShareContent(PlatformType.WeChat, content);
        }

        /// <summary>
        /// 微信朋友圈分享
        /// </summary>
        public void ShareWithWeChatQuan(string str, string imgUrl)
        {
            CheckSDKInit();
            ShareContent content = new ShareContent();
            content.SetText(str);
            content.SetImageUrl(imgUrl);
            content.SetShareType(ContentType.Image);
            _ssdk.ShareContent(PlatformType.WeChatMoments, content);
        }
    }
}

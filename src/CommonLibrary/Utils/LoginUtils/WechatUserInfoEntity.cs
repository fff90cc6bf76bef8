/*
 * Holds the WeChat openid, nickname and avatar URL that WeChatSDKManager reads from the user-info
 * reply, in that constructor order.
 */
using UnityEngine;

namespace CommonLibrary.Utils.LoginUtils
{
    public class WeChatUserInfoEntity
    {
        public string thirdPartyId { get; set; }
        public string thirdPartyNickname { get; set; }
        public string thirdPartyAvatar { get; set; }

        public WeChatUserInfoEntity(string thirdPartyId, string thirdPartyNickname, string thirdPartyAvatar)
        {
            this.thirdPartyId = thirdPartyId;
            this.thirdPartyNickname = thirdPartyNickname;
            this.thirdPartyAvatar = thirdPartyAvatar;
        }
    }
}

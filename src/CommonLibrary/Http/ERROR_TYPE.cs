namespace CommonLibrary.Http
{
    /// <summary>
    /// Failure codes of the invite-code request, compared with the int code of its failed
    /// callback. They sit beside HttpCode and use numbers none of its constants take.
    /// </summary>
    public class ERROR_TYPE
    {
        /// <summary>
        /// 邀请码格式不正确
        /// </summary>
        public const int INVITE_CODE_INVALID = 44;
        /// <summary>
        /// 邀请码无效（不存在或不能填写）
        /// </summary>
        public const int INVITE_CODE_WRONG = 45;
        /// <summary>
        /// 未绑定账号（游客需先绑定微信）
        /// </summary>
        public const int NO_BIND_ACCOUNT = 46;
    }
}

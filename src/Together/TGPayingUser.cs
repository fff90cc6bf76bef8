using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace Together
{
    /// <summary>
    /// Tiers rise with the numeric value from 0 to 3, so they can be compared as numbers.
    /// </summary>
    public enum TGPayingUser
    {
        /// <summary>
        /// 未付费
        /// </summary>
        TGNonPayingUser = 0,
        /// <summary>
        /// 小付费
        /// </summary>
        TGSmallPaymentUser = 1,
        /// <summary>
        /// 中付费
        /// </summary>
        TGMediumPaymentUser = 2,
        /// <summary>
        /// 大付费
        /// </summary>
        TGLargePaymentUser = 3,
    }
}

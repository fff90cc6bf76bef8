using Base;
using UnityEngine;

namespace CommonLibrary.Utils
{
    /// <summary>
    /// Converts sizes given in UI units (the Canvas's own units, such as RectTransform sizes)
    /// into world units, for physics radii and Translate speeds.
    /// </summary>
    public class SizeConvertUtils : SingletonTemplateObj<SizeConvertUtils>
    {
        /// <summary>
        /// The Canvas is looked up on each call, because every scene has its own.
        /// </summary>
        public float ConvertScaleSize(float size)
        {
            return size * GameObject.Find("Canvas").transform.lossyScale.x;
        }
    }
}

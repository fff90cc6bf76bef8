/*
 * Static helper that finds a descendant transform by name anywhere below a root object.
 */
using UnityEngine;

namespace GameUtils
{
    public class UnityHelper
    {
        /// <summary>
        /// 查找子节点：在 root 的整棵子树中按名字深度优先查找，找不到返回 null。
        /// </summary>
        public static Transform FindTheChildNode(GameObject root, string childName)
        {
            // A null root throws here when its transform is read.
            return FindTheChildNode(root.transform, childName);
        }

        private static Transform FindTheChildNode(Transform parent, string childName)
        {
            // At each node the direct children are checked first, then each child's subtree in
            // sibling order, and the first match is returned.
            Transform result = parent.Find(childName);
            if (result != null)
            {
                return result;
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                result = FindTheChildNode(parent.GetChild(i), childName);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }
    }
}

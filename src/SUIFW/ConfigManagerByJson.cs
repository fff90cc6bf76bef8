using System;
using System.Collections.Generic;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// Reads a key/value table from a JSON text asset under Resources:
    /// {"ConfigInfo":[{"Key":"...","Value":"..."}, ...]}.
    /// </summary>
    public class ConfigManagerByJson : IConfigManager
    {
        private Dictionary<string, string> _AppSetting = new Dictionary<string, string>();

        public Dictionary<string, string> AppSetting
        {
            get { return _AppSetting; }
        }

        /// <param name="jsonPath">Resources path of the JSON file, without extension.</param>
        public ConfigManagerByJson(string jsonPath)
        {
            TextAsset configInfo = Resources.Load<TextAsset>(jsonPath);
            KeyValuesInfo keyValuesInfo = JsonUtility.FromJson<KeyValuesInfo>(configInfo.text);
            foreach (KeyValuesNode node in keyValuesInfo.ConfigInfo)
            {
                _AppSetting[node.Key] = node.Value;
            }
        }

        /// <summary>
        /// The number of settings read.
        /// </summary>
        public int GetAppSettingMaxNumber()
        {
            return _AppSetting.Count;
        }
    }

    [Serializable]
    public class KeyValuesInfo
    {
        public List<KeyValuesNode> ConfigInfo;
    }

    [Serializable]
    public class KeyValuesNode
    {
        public string Key;
        public string Value;
    }
}

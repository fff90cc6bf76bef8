/*
 * Contract exposing app settings as string key-value pairs, plus an integer maximum query.
 */
using System.Collections.Generic;

namespace SUIFW
{
    public interface IConfigManager
    {
        Dictionary<string, string> AppSetting { get; }

        int GetAppSettingMaxNumber();
    }
}

/*
 * Reads the text of the StringValue attribute on an enum member by reflection, and returns null
 * when the member has none.
 */
using System;
using System.Reflection;

namespace EatFishGame.Utils
{
    /// <summary>
    /// 自定义枚举解析类
    /// </summary>
    public static class StringEnum
    {
        public static string GetStringValue(this Enum value)
        {
            string output = null;
            Type type = value.GetType();

            // The field is looked up by name, so value must be a named member of its enum.
            var field = type.GetField(value.ToString());
            StringValue[] custonAttr = field.GetCustomAttributes(typeof(StringValue), false) as StringValue[];

            if (custonAttr.Length > 0)
            {
                output = custonAttr[0].Value;
            }
            return output;
        }
    }
}

/*
 * An attribute that holds one read-only string per enum member, which StringEnum.GetStringValue
 * reads back.
 */
using System;

namespace EatFishGame.Utils
{
    /// <summary>
    /// 自定义枚举特性类，用于解析字符串
    /// </summary>
    public class StringValue : Attribute
    {
        private string _value;

        public StringValue(string value)
        {
            this._value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }
}

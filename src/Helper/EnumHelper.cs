/*
 * Turns an enum value into the text of its Description attribute, or its name when there is none.
 */
using System;
using System.ComponentModel;

namespace ZenleLia.Helper
{
    public static class EnumHelper
    {
        /// <summary>
        /// 获取枚举值的 Description 特性
        /// </summary>
        public static string GetDescription(Enum value)
        {
            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(
                value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute));
            // For example, a member without a Description attribute returns its member name from
            // ToString.
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}

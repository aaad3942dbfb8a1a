using System;

namespace Weather.Client.Utility
{
    /// <summary>
    /// Base of the WeatherEnum attributes: each holds one code.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class WeatherCodeAttribute : Attribute
    {
        protected WeatherCodeAttribute(int code)
        {
            Code = code;
        }

        public int Code { get; }
    }

    /// <summary>
    /// 天气状况代码
    /// </summary>
    public class WeatherAttribute : WeatherCodeAttribute
    {
        public WeatherAttribute(int code) : base(code) { }
    }

    /// <summary>
    /// 天气图标代码
    /// </summary>
    public class IconAttribute : WeatherCodeAttribute
    {
        public IconAttribute(int code) : base(code) { }
    }

    /// <summary>
    /// 背景图片代码
    /// </summary>
    public class BackImageAttribute : WeatherCodeAttribute
    {
        public BackImageAttribute(int code) : base(code) { }
    }
}

using System.Linq;
using System.Reflection;

namespace Weather.Client.Utility
{
    public static partial class WeatherInfoExtend
    {
        /// <summary>
        /// Path of the picture that attribute T of the weather code's WeatherEnum member names, such
        /// as Images/BackImage/317.png for code 308. A code WeatherEnum lacks, or a member without
        /// T, falls back to Unknown.
        /// </summary>
        public static string GetImageSource<T>(int code) where T : WeatherCodeAttribute
        {
            var fields = typeof(WeatherEnum).GetFields(BindingFlags.Public | BindingFlags.Static);
            var image = fields.FirstOrDefault(f => f.GetCustomAttribute<WeatherAttribute>().Code == code)?.GetCustomAttribute<T>()
                ?? typeof(WeatherEnum).GetField(nameof(WeatherEnum.Unknown)).GetCustomAttribute<T>();
            return $"pack://application:,,,/Images/{typeof(T).Name.Replace("Attribute", "")}/{image.Code}.png";
        }
    }
}

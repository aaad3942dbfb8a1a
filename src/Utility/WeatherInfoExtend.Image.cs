/*
 * Loads the bitmap at an absolute URI, such as the pack paths GetImageSource<T> builds from
 * weather codes.
 */
using System;
using System.Windows.Media.Imaging;

namespace Weather.Client.Utility
{
    public static partial class WeatherInfoExtend
    {
        /// <summary>
        /// 加载图片
        /// </summary>
        public static BitmapImage GetImageSource(string path)
        {
            return new BitmapImage(new Uri(path));
        }
    }
}

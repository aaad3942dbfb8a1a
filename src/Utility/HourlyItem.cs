using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace Weather.Client.Utility
{
    /// <summary>
    /// One hour of the 24-hour forecast. temp raises change notifications because the unit switch
    /// rewrites it in place.
    /// </summary>
    public class HourlyItem : ViewModelBase
    {
        /// <summary>
        /// 预报时间
        /// </summary>
        public string fxTime { get; set; }
        private double tem;
        /// <summary>
        /// 温度
        /// </summary>
        public double temp
        {
            get { return tem; }
            set { Set(ref tem, value); }
        }
        /// <summary>
        /// 天气状况代码
        /// </summary>
        public string icon { get; set; }
        /// <summary>
        /// 天气状况的文字描述
        /// </summary>
        public string text { get; set; }
    }
    /// <summary>
    /// Envelope of the 24-hour reply. hourly is used only when code is "200".
    /// </summary>
    public class HourlyInfoModel
    {
        public string code { get; set; }
        public List<HourlyItem> hourly { get; set; }
    }
}

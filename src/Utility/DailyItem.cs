using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace Weather.Client.Utility
{
    /// <summary>
    /// One day of the 7-day forecast. tempMax and tempMin are rewritten in place by the unit
    /// switch, and IsSelected marks the day the user picked.
    /// </summary>
    public class DailyItem : ViewModelBase
    {
        /// <summary>
        /// 预报日期
        /// </summary>
        public string fxDate { get; set; }
        private double max;
        /// <summary>
        /// 最高温度
        /// </summary>
        public double tempMax
        {
            get { return max; }
            set { Set(ref max, value); }
        }
        private double min;
        /// <summary>
        /// 最低温度
        /// </summary>
        public double tempMin
        {
            get { return min; }
            set { Set(ref min, value); }
        }
        /// <summary>
        /// 白天天气状况代码
        /// </summary>
        public string iconDay { get; set; }
        /// <summary>
        /// 白天天气状况文字描述
        /// </summary>
        public string textDay { get; set; }
        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { Set(ref isSelected, value); }
        }
    }
    /// <summary>
    /// Envelope of the 7-day reply. daily is used only when code is "200".
    /// </summary>
    public class DailyInfoModel
    {
        public string code { get; set; }
        public List<DailyItem> daily { get; set; }
    }
}

using GalaSoft.MvvmLight;

namespace Weather.Client.Utility
{
    /// <summary>
    /// Derives from ViewModelBase so temp, feelsLike and windSpeed raise change notifications when
    /// the unit switch rewrites them in place. The other fields change only when the whole object
    /// is replaced. icon must hold an integer code, because the view model parses it to pick the
    /// background.
    /// </summary>
    public class Now : ViewModelBase
    {
        private double tem;
        public string obsTime { get; set; }
        /// <summary>
        /// 实况气温度
        /// </summary>
        public double temp
        {
            get { return tem; }
            set { Set(ref tem, value); }
        }
        private double feelsTemp;
        /// <summary>
        /// 体感温度
        /// </summary>
        public double feelsLike
        {
            get { return feelsTemp; }
            set { Set(ref feelsTemp, value); }
        }
        /// <summary>
        /// 天气状温
        /// </summary>
        public string icon { get; set; }
        /// <summary>
        ///天气状况的文字描述，包括阴晴雨雪等天气状态的描述
        /// </summary>
        public string text { get; set; }
        /// <summary>
        /// 风向360角度
        /// </summary>
        public string wind360 { get; set; }
        /// <summary>
        /// 风向
        /// </summary>
        public string windDir { get; set; }
        /// <summary>
        /// 风力等级
        /// </summary>
        public string windScale { get; set; }
        /// <summary>
        /// Arrives in km/h with metric units and is rewritten to mile/h by the Fahrenheit switch.
        /// </summary>
        private double windspeed;
        /// <summary>
        /// 风速
        /// </summary>
        public double windSpeed
        {
            get { return windspeed; }
            set { Set(ref windspeed, value); }
        }
        /// <summary>
        /// 相对湿度
        /// </summary>
        public string humidity { get; set; }
        /// <summary>
        /// 小时降水量
        /// </summary>
        public string precip { get; set; }
        /// <summary>
        /// 大气压强
        /// </summary>
        public string pressure { get; set; }
        /// <summary>
        /// 能见度，默认单位：公里
        /// </summary>
        public string vis { get; set; }
        /// <summary>
        /// 云量，百分比数值。可能为空
        /// </summary>
        public string cloud { get; set; }
        /// <summary>
        /// 露点温度。可能为空
        /// </summary>
        public string dew { get; set; }
    }
    /// <summary>
    /// Envelope of the current-weather reply. now is used only when code is "200".
    /// </summary>
    public class NowInfoModel
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 当前数据更新时间，GMT时间
        /// </summary>
        public string updateTime { get; set; }
        /// <summary>
        /// 当前数据响应式页面，便于嵌入网站或应用
        /// </summary>
        public string fxLink { get; set; }
        public Now now { get; set; }
        public Refer refer { get; set; }
    }
}

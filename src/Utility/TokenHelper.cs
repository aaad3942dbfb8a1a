namespace Weather.Client.Utility
{
    /// <summary>
    /// Messenger tokens shared by the main window, the weather view and the view models.
    /// </summary>
    public static class TokenHelper
    {
        /// <summary>
        /// 返回天气页面
        /// </summary>
        public const string MainInfo_Token = "MainInfo_Token";
        /// <summary>
        /// 天气数据已更新
        /// </summary>
        public const string GetInfo_Token = "GetInfo_Token";
        /// <summary>
        /// 开始更新天气数据
        /// </summary>
        public const string UpdateInfo_Token = "UpdateInfo_Token";
        /// <summary>
        /// 获取天气数据失败
        /// </summary>
        public const string GetInfoError_Token = "GetInfoError_Token";
    }
}

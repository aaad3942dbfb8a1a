/*
 * Shapes of the city lookup reply. CityModel is what HFHelper.GetCityName deserializes, and it
 * takes location only when code is "200". Refer carries the reply's source and licence lists.
 */
using System.Collections.Generic;

namespace Weather.Client.Utility
{
    public class Refer
    {
        /// <summary>
        /// 原始数据来源，如果数据来自多个ModelType数据，用"&"符号分割
        /// </summary>
        public List<string> sources { get; set; }
        /// <summary>
        /// 数据开源协议
        /// </summary>
        public List<string> license { get; set; }
    }
    public class CityModel
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public string code { get; set; }
        public List<LocationItem> location { get; set; }
        public Refer refer { get; set; }
    }
}

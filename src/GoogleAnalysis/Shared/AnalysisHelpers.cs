/*
 * Two stateless helpers: an extension that turns an enum value into the text of its
 * DescriptionAttribute, and a property that reads a MAC address from Windows Management
 * Instrumentation. Each call reflects or queries anew, and nothing is cached.
 */
using System;
using System.ComponentModel;
using System.Management;

namespace GoogleAnalysis.Shared
{
    internal static class AnalysisHelpers
    {
        /// <summary>
        /// 获取枚举的Description
        /// </summary>
        /// <param name="dsp"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum dsp)
        {
            // The value's name, e.g. a member Rainy gives "Rainy"; it is used both to find the
            // field and as the result when no description is set.
            string str = dsp.ToString();
            object[] objs = dsp.GetType().GetField(str).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (objs == null || objs.Length == 0)
                return str;
            else
            {
                DescriptionAttribute da = (DescriptionAttribute)objs[0];
                return da.Description;
            }
        }

        /// <summary>
        /// 获取电脑的 Mac Address 地址
        /// </summary>
        public static string MacAddress
        {
            get
            {
                try
                {
                    // Only adapters with IP enabled are listed, and the first one with a non-empty
                    // MacAddress wins, in the order WMI returns them.
                    using (ManagementObjectSearcher query = new ManagementObjectSearcher(@"root\CIMV2", @"SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = TRUE"))
                    {
                        using (ManagementObjectCollection queryCollection = query.Get())
                        {
                            foreach (ManagementBaseObject mo in queryCollection)
                            {
                                string result = mo[@"MacAddress"]?.ToString();
                                if (!string.IsNullOrEmpty(result))
                                {
                                    return result;
                                }
                            }
                        }
                    }
                    // Empty when no adapter qualifies, while any WMI failure gives the fixed text
                    // below, so callers can tell the two cases apart.
                    return string.Empty;
                }
                catch
                {
                    return "unknown mac";
                }
            }
        }
    }
}

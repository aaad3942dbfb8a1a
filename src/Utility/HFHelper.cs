/*
 * Wraps the HTTP calls the client makes: a city name lookup, current, 24-hour and 7-day weather
 * for a longitude/latitude pair, and an IP-based location lookup that fills the shared static
 * Root. Each call builds a URL from a base address and a language from Language or Lang. The city
 * and weather calls also add a key from GetKey. The URL is sent through GetResponseContent and the
 * JSON reply is read with Json.NET. The city and weather calls accept a reply only when its code
 * is "200". On an exception they wait one second and call themselves again. Language and Lang are
 * worked out on first read and kept in static fields.
 */
using RestSharp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Weather.Client.Utility
{
    public class HFHelper
    {
        private static string language;
        /// <summary>
        /// 和风天气API语言返回
        /// </summary>
        public static string Language
        {
            get
            {
                // Worked out once: the culture is mapped through LanguageHelper, and any result
                // not in langArray becomes "en", so the API is only ever asked for a code in that
                // list.
                if (string.IsNullOrWhiteSpace(language))
                {
                    language = LanguageHelper.GetLanguage(LanguageHelper.CultureName);
                    //和风支持的语言
                    if (!langArray.Contains(language))
                        language = "en";
                }

                return language;
            }
        }
        private static string lang;
        /// <summary>
        /// 获取当前区域码
        /// </summary>
        public static string Lang
        {
            get
            {
                // The raw culture name is cached here and sent unchanged to the IP location
                // service, unlike Language, which is narrowed to langArray.
                if (string.IsNullOrWhiteSpace(lang))
                    lang = LanguageHelper.CultureName;
                return lang;
            }
        }
        /// <summary>
        /// Addresses of the city lookup, the weather API and the IP location service. The
        /// environment variables WEATHER_GEO_API, WEATHER_API and WEATHER_IP_API point them
        /// elsewhere, such as at the stand-in stubs/WeatherApi.
        /// </summary>
        private static string GeoApi => Environment.GetEnvironmentVariable("WEATHER_GEO_API") ?? "https://geoapi.heweather.net";
        private static string WeatherApi => Environment.GetEnvironmentVariable("WEATHER_API") ?? "https://devapi.heweather.net";
        private static string IpApi => Environment.GetEnvironmentVariable("WEATHER_IP_API") ?? "http://ip-api.com";
        private static string[] keys = new string[]
        {
            "YOUR_HEWEATHER_KEY_1",
            "YOUR_HEWEATHER_KEY_2",
            "YOUR_HEWEATHER_KEY_3"
        };
        /// <summary>
        /// A single shared instance is kept so that reads of GetKey in quick succession do not each
        /// create a new, identically seeded Random.
        /// </summary>
        private static Random random = new Random();
        /// <summary>
        /// 随机获取keys
        /// </summary>
        public static string GetKey
        {
            get
            {
                // Picks one key at random for each request.
                return keys[random.Next(keys.Length)];
            }
        }
        /// <summary>
        /// Language codes accepted for the lang parameter of the city and weather requests; any
        /// other culture falls back to "en" in Language.
        /// </summary>
        private static string[] langArray = new string[]
        {
            "zh", "en", "de", "es", "fr", "it", "ja", "ko", "ru", "hi", "th", "ar", "pt", "bn", "ms", "nl",
            "el", "la", "sv", "id", "pl", "tr", "cs", "et", "vi", "fil", "fi", "ht", "is", "nb"
        };
        /// <summary>
        /// 根据输入名称查找设备所在地
        /// </summary>
        /// <param name="name"></param>
        public static async Task<List<LocationItem>> GetCityName(string name)
        {
            List<LocationItem> items = new List<LocationItem>();
            try
            {
                // number=4 asks for at most four matches. GetKey is read once here, so each lookup
                // may carry a different key.
                var json = GetResponseContent($"{GeoApi}/v2/city/lookup?location={name}&key={GetKey}&number=4&lang={Language}");
                if (!string.IsNullOrWhiteSpace(json))
                {
                    var cityModel = JsonConvert.DeserializeObject<CityModel>(json);
                    // A code other than "200", or a blank reply, leaves the empty list, so callers
                    // get an empty list rather than null.
                    if (cityModel.code == "200")
                    {
                        items = cityModel.location;
                    }
                }
            }
            catch
            {
                // A failed parse or null reply object ends up here. The method waits a second and
                // then blocks on a fresh call, so exceptions from the try block never reach the
                // caller.
                await Task.Delay(1000);
                return GetCityName(name).Result;
            }
            return items;
        }
        /// <summary>
        /// 查询单位IP
        /// </summary>
        public static Root Root = null;
        /// <summary>
        /// Fills the static Root from ip-api.com. An empty or failed reply is tried again a second
        /// later, so this returns only after Root is set.
        /// </summary>
        public static void GetLocation()
        {
            while (true)
            {
                try
                {
                    //查询所在城市
                    var json = GetResponseContent($"{IpApi}/json/?lang={Lang}");
                    // A blank reply leaves Root as it was, so the null check below sends the loop
                    // round again.
                    if (!string.IsNullOrWhiteSpace(json))
                    {
                        //进行转换
                        Root = JsonConvert.DeserializeObject<Root>(json);
                    }
                }
                catch (Exception)
                {
                }
                if (Root != null)
                    return;
                Thread.Sleep(1000);
            }
        }
        private static string SettingFile
        {
            get
            {
                if (string.IsNullOrWhiteSpace(settingFile))
                {
                    // The folder is created on first read, so later writes to City.dat can assume
                    // it exists.
                    string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WeatherClient");
                    if (!Directory.Exists(file))
                        Directory.CreateDirectory(file);
                    settingFile = Path.Combine(file, "City.dat");
                }
                return settingFile;
            }
        }
        private static string settingFile;
        /// <summary>
        /// 获取实况天气数据
        /// </summary>
        /// <param name="lon">经度</param>
        /// <param name="lat">纬度</param>
        /// <param name="unit">单位</param>
        /// <returns></returns>
        public static async Task<Now> GetNowWeatherInfo(double lon, double lat, string unit = "m")
        {
            try
            {
                // ToString uses the current culture, so with a decimal comma 116,4 becomes
                // "116,4". Replacing the comma gives "116.4", which keeps the comma below free as
                // the longitude/latitude separator.
                string lonStr = lon.ToString().Replace(",", ".");
                string latStr = lat.ToString().Replace(",", ".");
                // Longitude comes before latitude in location. unit defaults to "m", and
                // MainViewModel passes "i" while Fahrenheit is shown.
                var json = GetResponseContent($"{WeatherApi}/v7/weather/now?location={lonStr},{latStr}&key={GetKey}&lang={Language}&unit={unit}");
                if (!string.IsNullOrWhiteSpace(json))
                {
                    var nowInfo = JsonConvert.DeserializeObject<NowInfoModel>(json);
                    // Any other code falls through to the null return at the end, which
                    // MainViewModel's city selection checks for.
                    if (nowInfo.code == "200")
                    {
                        return nowInfo.now;
                    }
                }
            }
            catch (Exception)
            {
                await Task.Delay(1000);
                return GetNowWeatherInfo(lon, lat, unit).Result;
            }
            return null;
        }
        /// <summary>
        /// 小时天气预报
        /// </summary>
        /// <param name="lon"></param>
        /// <param name="lat"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static async Task<List<HourlyItem>> GetHoursWeatherInfo(double lon, double lat, string unit = "m")
        {
            try
            {
                string lonStr = lon.ToString().Replace(",", ".");
                string latStr = lat.ToString().Replace(",", ".");
                // Same flow as GetNowWeatherInfo, but against the 24h endpoint, returning the
                // hourly list or null.
                var json = GetResponseContent($"{WeatherApi}/v7/weather/24h?location={lonStr},{latStr}&key={GetKey}&lang={Language}&unit={unit}");
                if (!string.IsNullOrWhiteSpace(json))
                {
                    var hourlyInfo = JsonConvert.DeserializeObject<HourlyInfoModel>(json);
                    if (hourlyInfo.code == "200")
                    {
                        return hourlyInfo.hourly;
                    }
                }
            }
            catch
            {
                await Task.Delay(1000);
                return GetHoursWeatherInfo(lon, lat, unit).Result;
            }
            return null;
        }
        /// <summary>
        /// 7天天气预报
        /// </summary>
        /// <param name="lon"></param>
        /// <param name="lat"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        public static async Task<List<DailyItem>> GetDailyWeatherInfo(double lon, double lat, string unit = "m")
        {
            try
            {
                string lonStr = lon.ToString().Replace(",", ".");
                string latStr = lat.ToString().Replace(",", ".");
                // Same flow again for the 7d endpoint; the returned list is what GetDailyModels
                // later marks for selection.
                var json = GetResponseContent($"{WeatherApi}/v7/weather/7d?location={lonStr},{latStr}&key={GetKey}&lang={Language}&unit={unit}");
                if (!string.IsNullOrWhiteSpace(json))
                {
                    var dailyInfo = JsonConvert.DeserializeObject<DailyInfoModel>(json);
                    if (dailyInfo.code == "200")
                    {
                        return dailyInfo.daily;
                    }
                }
            }
            catch
            {
                await Task.Delay(1000);
                return GetDailyWeatherInfo(lon, lat, unit).Result;
            }
            return null;
        }
        /// <summary>
        /// 发送请求并获取结果
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static string GetResponseContent(string url)
        {
            try
            {
                var client = new RestClient(url);
                // A new client is made for each URL, and a Timeout of -1 leaves the request with
                // no time limit, so a silent server blocks the calling thread.
                client.Timeout = -1;
                var request = new RestRequest(Method.GET);
                var response = client.Execute(request);
                // A failed request that throws no exception can still return empty Content.
                // Callers treat empty and null the same way through IsNullOrWhiteSpace.
                return response.Content;
            }
            catch
            {
                // Exceptions from building or sending the request become null, which callers see
                // as "no data".
                return null;
            }
        }
    }
}

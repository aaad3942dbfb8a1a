/*
 * Maps numeric weather condition codes to named values, each tagged with three integer codes: one
 * repeating the member's own value, one icon code and one background image code. Icon and
 * background codes are coarser than condition codes, so many conditions share one; every snow
 * member, for example, uses 499 for both. Values are grouped by hundreds, and night variants sit
 * 50 above their day counterparts.
 */
using System.Windows;

namespace Weather.Client.Utility
{
    /// <summary>
    /// Every member has an explicit value, so casting an integer yields a named member only for the
    /// listed codes; any other integer still casts but matches no name, which Enum.IsDefined can
    /// detect.
    /// </summary>
    public enum WeatherEnum
    {
        /// <summary>
        /// The first attribute argument equals the member's value on every member here, so a new
        /// member should keep the two identical.
        /// </summary>
        [WeatherAttribute(100)]
        [Icon(100)]
        [BackImage(100)]
        Sunny = 100,

        /// <summary>
        /// Clear at 150 is the night counterpart of Sunny at 100; it has its own icon code but
        /// reuses background 100.
        /// </summary>
        [WeatherAttribute(150)]
        [Icon(150)]
        [BackImage(100)]
        Clear = 150,

        /// <summary>
        /// Cloudy has value 101 but icon 102, the same icon as Few_Clouds, and both use background
        /// 103.
        /// </summary>
        [WeatherAttribute(101)]
        [Icon(102)]
        [BackImage(103)]
        Cloudy = 101,

        [WeatherAttribute(102)]
        [Icon(102)]
        [BackImage(103)]
        Few_Clouds = 102,

        [WeatherAttribute(103)]
        [Icon(103)]
        [BackImage(103)]
        Partly_Cloudy_Day = 103,

        [WeatherAttribute(153)]
        [Icon(153)]
        [BackImage(103)]
        Partly_Cloudy_Night = 153,

        /// <summary>
        /// Overcast day and night differ only in value, 104 versus 154; their icon and background
        /// codes match.
        /// </summary>
        [WeatherAttribute(104)]
        [Icon(102)]
        [BackImage(104)]
        Overcast_Day = 104,

        [WeatherAttribute(154)]
        [Icon(102)]
        [BackImage(104)]
        Overcast_Night = 154,

        /// <summary>
        /// Most rain members use background 399, which is also the value of the general Rain
        /// member.
        /// </summary>
        [WeatherAttribute(300)]
        [Icon(302)]
        [BackImage(399)]
        Shower_Rain_Day = 300,

        [WeatherAttribute(350)]
        [Icon(302)]
        [BackImage(399)]
        Shower_Rain_Night = 350,

        [WeatherAttribute(301)]
        [Icon(302)]
        [BackImage(399)]
        Heavy_Shower_Rain_Day = 301,

        [WeatherAttribute(351)]
        [Icon(302)]
        [BackImage(399)]
        Heavy_Shower_Rain_Night = 351,

        [WeatherAttribute(302)]
        [Icon(302)]
        [BackImage(399)]
        Thundershower = 302,

        [WeatherAttribute(303)]
        [Icon(302)]
        [BackImage(399)]
        Heavy_Thunderstorm = 303,

        /// <summary>
        /// Among the thunder members, only this hail member uses its own background, 304, and not
        /// 399.
        /// </summary>
        [WeatherAttribute(304)]
        [Icon(302)]
        [BackImage(304)]
        Thundershower_With_Hail = 304,

        [WeatherAttribute(305)]
        [Icon(305)]
        [BackImage(399)]
        Light_Rain = 305,

        [WeatherAttribute(306)]
        [Icon(306)]
        [BackImage(399)]
        Moderate_Rate = 306,

        [WeatherAttribute(307)]
        [Icon(307)]
        [BackImage(399)]
        Heavy_Rain = 307,

        /// <summary>
        /// Only Extreme_Rain and HeavyToSevere_Storm use background 317.
        /// </summary>
        [WeatherAttribute(308)]
        [Icon(311)]
        [BackImage(317)]
        Extreme_Rain = 308,

        [WeatherAttribute(309)]
        [Icon(311)]
        [BackImage(399)]
        Drizzle_Rain = 309,

        /// <summary>
        /// Icon codes do not rise with severity: Storm uses 305, the same as Light_Rain, while the
        /// next three members use 310.
        /// </summary>
        [WeatherAttribute(310)]
        [Icon(305)]
        [BackImage(399)]
        Storm = 310,

        [WeatherAttribute(311)]
        [Icon(310)]
        [BackImage(399)]
        Heavy_Storm = 311,

        [WeatherAttribute(312)]
        [Icon(310)]
        [BackImage(399)]
        Severe_Storm = 312,

        [WeatherAttribute(313)]
        [Icon(310)]
        [BackImage(399)]
        Freezing_Rain = 313,

        [WeatherAttribute(314)]
        [Icon(311)]
        [BackImage(399)]
        LightToModerate_Rain = 314,

        [WeatherAttribute(315)]
        [Icon(306)]
        [BackImage(399)]
        ModerateToHeavy_Rain = 315,

        [WeatherAttribute(316)]
        [Icon(307)]
        [BackImage(399)]
        HeavyToStorm_Rain = 316,

        [WeatherAttribute(317)]
        [Icon(311)]
        [BackImage(399)]
        StormToHeavy_Sotrm = 317,

        [WeatherAttribute(318)]
        [Icon(311)]
        [BackImage(317)]
        HeavyToSevere_Storm = 318,

        [WeatherAttribute(399)]
        [Icon(305)]
        [BackImage(399)]
        Rain = 399,

        /// <summary>
        /// Every member from 400 to 499 uses 499 for icon and background, so these cannot be told
        /// apart by either code.
        /// </summary>
        [WeatherAttribute(400)]
        [Icon(499)]
        [BackImage(499)]
        Light_Snow = 400,

        [WeatherAttribute(401)]
        [Icon(499)]
        [BackImage(499)]
        Moderate_Snow = 401,

        [WeatherAttribute(402)]
        [Icon(499)]
        [BackImage(499)]
        Heavy_Snow = 402,

        [WeatherAttribute(403)]
        [Icon(499)]
        [BackImage(499)]
        SnowStorm = 403,

        [WeatherAttribute(404)]
        [Icon(499)]
        [BackImage(499)]
        Sleet = 404,

        [WeatherAttribute(405)]
        [Icon(499)]
        [BackImage(499)]
        RainAndSnow = 405,

        [WeatherAttribute(406)]
        [Icon(499)]
        [BackImage(499)]
        Shower_Snow_Day = 406,

        [WeatherAttribute(456)]
        [Icon(499)]
        [BackImage(499)]
        Shower_Snow_Night = 456,

        [WeatherAttribute(407)]
        [Icon(499)]
        [BackImage(499)]
        Snow_Flurry_Day = 407,

        [WeatherAttribute(457)]
        [Icon(499)]
        [BackImage(499)]
        Snow_Flurry_Night = 457,

        [WeatherAttribute(408)]
        [Icon(499)]
        [BackImage(499)]
        LightToModerate_Snow = 408,

        [WeatherAttribute(409)]
        [Icon(499)]
        [BackImage(499)]
        ModerateToHeavy_Snow = 409,

        [WeatherAttribute(410)]
        [Icon(499)]
        [BackImage(499)]
        HeavyToStorm_Snow = 410,

        [WeatherAttribute(499)]
        [Icon(499)]
        [BackImage(499)]
        Snow = 499,

        /// <summary>
        /// Fog values are not contiguous, with 509, 510, 514 and 515 after 501, yet all share code
        /// 501 for icon and background.
        /// </summary>
        [WeatherAttribute(500)]
        [Icon(501)]
        [BackImage(501)]
        Mist = 500,

        [WeatherAttribute(501)]
        [Icon(501)]
        [BackImage(501)]
        Foggy = 501,

        [WeatherAttribute(509)]
        [Icon(501)]
        [BackImage(501)]
        Dense_Fog = 509,

        [WeatherAttribute(510)]
        [Icon(501)]
        [BackImage(501)]
        Strong_Fog = 510,

        [WeatherAttribute(514)]
        [Icon(501)]
        [BackImage(501)]
        Heavy_Fog = 514,

        [WeatherAttribute(515)]
        [Icon(501)]
        [BackImage(501)]
        ExtraHeavy_Fog = 515,

        [WeatherAttribute(502)]
        [Icon(502)]
        [BackImage(502)]
        Haze = 502,

        [WeatherAttribute(511)]
        [Icon(502)]
        [BackImage(502)]
        Moderate_Haze = 511,

        [WeatherAttribute(512)]
        [Icon(502)]
        [BackImage(502)]
        Heavy_Haze = 512,

        [WeatherAttribute(513)]
        [Icon(502)]
        [BackImage(502)]
        Severe_Haze = 513,

        [WeatherAttribute(503)]
        [Icon(502)]
        [BackImage(502)]
        Sand = 503,

        [WeatherAttribute(504)]
        [Icon(502)]
        [BackImage(502)]
        Dust = 504,

        /// <summary>
        /// Dust and sand storms share icon 999 with Hot, Cold and Unknown but keep the haze
        /// background 502.
        /// </summary>
        [WeatherAttribute(507)]
        [Icon(999)]
        [BackImage(502)]
        DustStorm = 507,

        [WeatherAttribute(508)]
        [Icon(999)]
        [BackImage(502)]
        SandStorm = 508,

        [WeatherAttribute(900)]
        [Icon(999)]
        [BackImage(502)]
        Hot = 900,

        /// <summary>
        /// Cold reuses the snow background code 499.
        /// </summary>
        [WeatherAttribute(901)]
        [Icon(999)]
        [BackImage(499)]
        Cold = 901,

        /// <summary>
        /// Unknown reuses the overcast background 104.
        /// </summary>
        [WeatherAttribute(999)]
        [Icon(999)]
        [BackImage(104)]
        Unknown = 999,
    }
}

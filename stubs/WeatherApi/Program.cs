// Stand-in for the three outside services Weather.Client's HFHelper calls and that can't be reached
// here: the city lookup (/v2/city/lookup), the v7 weather API (/v7/weather/now, /24h, /7d) and the
// IP location service (/json/). It answers in their JSON shapes and works out each answer from its
// input: cities come from cities.json, weather is computed from the coordinates and the time.
// Start: dotnet run --project stubs/WeatherApi -- --urls http://127.0.0.1:5080 [--HomeCity London]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace WeatherApi;

public record City(string name, string id, double lat, double lon, string adm2, string adm1, string country, string tz, string utcOffset);

public static class WeatherService
{
    private static readonly List<City> Cities = JsonSerializer.Deserialize<List<City>>(
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "cities.json")));

    private static readonly (int Code, string Text)[] Conditions =
    {
        (100, "Sunny"), (101, "Cloudy"), (103, "Partly Cloudy"), (104, "Overcast"),
        (305, "Light Rain"), (306, "Moderate Rain"), (501, "Foggy"), (502, "Haze"),
    };

    private static readonly string[] Directions = { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };

    public static void Main(string[] args) => Build(args).Run();

    /// <summary>
    /// The service; the setting HomeCity names the city a caller on this machine is placed in.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        string homeCity = app.Configuration["HomeCity"] ?? "Beijing";

        app.MapGet("/v2/city/lookup", (string location, int? number) =>
        {
            if (string.IsNullOrWhiteSpace(location))
                return Results.Json(new { code = "400" });
            var matches = Cities.Where(c => c.name.Contains(location.Trim(), StringComparison.OrdinalIgnoreCase)).Take(number ?? 10).ToList();
            return Results.Json(matches.Count == 0 ? new { code = "404" } : new { code = "200", location = matches });
        });

        // Any key query parameter is ignored here, while the real v7 weather API rejects a request
        // without a valid key.
        app.MapGet("/v7/weather/{kind}", (string kind, string location, string unit) =>
        {
            var parts = (location ?? "").Split(',');
            if (parts.Length != 2
                || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double lon)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                || Math.Abs(lon) > 180 || Math.Abs(lat) > 90)
                return Results.Json(new { code = "400" });
            var place = new Place(lon, lat, unit == "i");
            var now = DateTime.UtcNow;
            return kind switch
            {
                "now" => Results.Json(new { code = "200", updateTime = place.Format(now), now = place.Hour(now, "obsTime") }),
                "24h" => Results.Json(new { code = "200", updateTime = place.Format(now), hourly = Enumerable.Range(1, 24).Select(h => place.Hour(now.AddHours(h), "fxTime")) }),
                "7d" => Results.Json(new { code = "200", updateTime = place.Format(now), daily = Enumerable.Range(0, 7).Select(d => place.Day(place.Local(now).Date.AddDays(d))) }),
                _ => Results.Json(new { code = "404" }),
            };
        });

        app.MapGet("/json/", (HttpContext context) =>
        {
            var address = context.Connection.RemoteIpAddress ?? IPAddress.Loopback;
            // The real service locates the caller's public address. Here a loopback caller gets
            // the HomeCity (or the first city when that name is absent from cities.json), and any
            // other address is hashed onto one city, so the same address always gets the same
            // city.
            var city = IPAddress.IsLoopback(address)
                ? Cities.FirstOrDefault(c => c.name.Equals(homeCity, StringComparison.OrdinalIgnoreCase)) ?? Cities[0]
                : Cities[address.GetAddressBytes().Aggregate(0, (sum, b) => sum * 31 + b & 0xFFFF) % Cities.Count];
            return Results.Json(new { status = "success", city.country, city = city.name, city.lat, city.lon, query = address.ToString() });
        });
        return app;
    }

    /// <summary>
    /// Weather at a place: the same coordinates and hour always give the same figures.
    /// </summary>
    private record Place(double Lon, double Lat, bool Imperial)
    {
        /// <summary>
        /// The real API uses each place's own time zone, but here the offset is a whole hour per
        /// 15° of longitude: longitude 116.4 gives 116.4 / 15 = 7.76, rounded to +08:00.
        /// </summary>
        private TimeSpan Offset => TimeSpan.FromHours(Math.Round(Lon / 15));

        public DateTime Local(DateTime utc) => utc + Offset;

        public string Format(DateTime utc) => new DateTimeOffset(DateTime.SpecifyKind(Local(utc), DateTimeKind.Unspecified), Offset).ToString("yyyy-MM-dd'T'HH:mmzzz", CultureInfo.InvariantCulture);

        private int Noise(int salt, int range) =>
            (int)(((ulong)(long)Math.Round(Lon * 100) * 73856093 ^ (ulong)(long)Math.Round(Lat * 100) * 19349663 ^ (ulong)salt * 83492791) % (ulong)range);

        /// <summary>
        /// °C: colder away from the equator and in the hemisphere's winter, warmest at 15:00.
        /// </summary>
        private double Celsius(DateTime local)
        {
            double season = Math.Cos(2 * Math.PI * (local.DayOfYear - 196) / 365.0) * Math.Sign(Lat) * Math.Abs(Lat) / 6;
            return 28 - Math.Abs(Lat) * 0.4 + season + 5 * Math.Sin(2 * Math.PI * (local.Hour - 9) / 24.0) + Noise(local.DayOfYear, 5) - 2;
        }

        private string Temp(double celsius) => Math.Round(Imperial ? celsius * 1.8 + 32 : celsius).ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// The day's condition; rain turns to snow below freezing and a clear sky is Clear at night.
        /// </summary>
        private (int Code, string Text) Condition(DateTime local, bool night)
        {
            var condition = Conditions[Noise(local.DayOfYear, Conditions.Length)];
            if (condition.Code >= 300 && condition.Code < 400 && Celsius(local) < 0)
                return (400, "Light Snow");
            return night && condition.Code == 100 ? (150, "Clear") : condition;
        }

        public Dictionary<string, string> Hour(DateTime utc, string timeName)
        {
            var local = Local(utc);
            var condition = Condition(local, local.Hour < 6 || local.Hour >= 18);
            int wind360 = Noise(local.DayOfYear + local.Hour, 360), kmh = 5 + Noise(local.Hour, 25);
            return new Dictionary<string, string>
            {
                [timeName] = Format(utc),
                ["temp"] = Temp(Celsius(local)),
                ["feelsLike"] = Temp(Celsius(local) - kmh / 10.0),
                ["icon"] = condition.Code.ToString(),
                ["text"] = condition.Text,
                ["wind360"] = wind360.ToString(),
                ["windDir"] = Directions[(wind360 + 22) / 45 % 8],
                ["windScale"] = (kmh < 6 ? 1 : kmh < 12 ? 2 : kmh < 20 ? 3 : kmh < 29 ? 4 : 5).ToString(),
                ["windSpeed"] = Math.Round(Imperial ? kmh * 0.621 : kmh).ToString(CultureInfo.InvariantCulture),
                ["humidity"] = (40 + Noise(local.DayOfYear, 50)).ToString(),
                ["pressure"] = (1000 + Noise(local.DayOfYear, 30)).ToString(),
                ["vis"] = Math.Round((5 + Noise(local.DayOfYear, 20)) * (Imperial ? 0.621 : 1)).ToString(CultureInfo.InvariantCulture),
            };
        }

        public Dictionary<string, string> Day(DateTime localDate)
        {
            var condition = Condition(localDate.AddHours(12), false);
            return new Dictionary<string, string>
            {
                ["fxDate"] = localDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                ["tempMax"] = Temp(Celsius(localDate.AddHours(15))),
                ["tempMin"] = Temp(Celsius(localDate.AddHours(3))),
                ["iconDay"] = condition.Code.ToString(),
                ["textDay"] = condition.Text,
            };
        }
    }
}

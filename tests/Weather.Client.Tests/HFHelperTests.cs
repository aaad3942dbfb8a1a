using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Weather.Client.Utility;
using WeatherApi;
using Xunit;

namespace Weather.Client.Tests;

/// <summary>
/// Starts stubs/WeatherApi on a free loopback port and points HFHelper's three addresses at it.
/// </summary>
public sealed class WeatherApiFixture : IDisposable
{
    private readonly WebApplication app = WeatherService.Build(new[] { "--urls", "http://127.0.0.1:0", "--HomeCity", "London" });

    public WeatherApiFixture()
    {
        app.StartAsync().GetAwaiter().GetResult();
        foreach (var name in new[] { "WEATHER_GEO_API", "WEATHER_API", "WEATHER_IP_API" })
            Environment.SetEnvironmentVariable(name, app.Urls.First());
    }

    public void Dispose() => app.StopAsync().GetAwaiter().GetResult();
}

public class HFHelperTests : IClassFixture<WeatherApiFixture>
{
    [Fact]
    public async Task Search_lists_at_most_four_matching_cities_and_none_for_an_unknown_name()
    {
        var cities = await HFHelper.GetCityName("san");

        Assert.Equal(4, cities.Count);
        Assert.All(cities, city =>
        {
            Assert.StartsWith("San", city.name);
            Assert.NotEqual(0, city.lat);
            Assert.NotEqual(0, city.lon);
        });
        Assert.Empty(await HFHelper.GetCityName("Atlantis"));
    }

    [Fact]
    public async Task Weather_for_coordinates_has_now_24_hours_and_7_days_with_integer_codes()
    {
        var now = await HFHelper.GetNowWeatherInfo(116.40, 39.90);
        var hours = await HFHelper.GetHoursWeatherInfo(116.40, 39.90);
        var days = await HFHelper.GetDailyWeatherInfo(116.40, 39.90);

        int.Parse(now.icon);
        Assert.Equal(24, hours.Count);
        Assert.All(hours, hour => int.Parse(hour.icon));
        Assert.Equal(7, days.Count);
        Assert.All(days, day => int.Parse(day.iconDay));
        // A reply whose code is not "200" gives no data.
        Assert.Null(await HFHelper.GetNowWeatherInfo(200, 100));
    }

    [Fact]
    public async Task Imperial_unit_gives_fahrenheit_and_miles_an_hour()
    {
        var metric = await HFHelper.GetNowWeatherInfo(-0.13, 51.51, "m");
        var imperial = await HFHelper.GetNowWeatherInfo(-0.13, 51.51, "i");

        Assert.InRange(imperial.temp, metric.temp * 1.8 + 32 - 1.5, metric.temp * 1.8 + 32 + 1.5);
        Assert.InRange(imperial.windSpeed, metric.windSpeed * 0.621 - 0.5, metric.windSpeed * 0.621 + 0.5);
    }

    [Fact]
    public void Start_finds_the_city_of_this_machine()
    {
        HFHelper.GetLocation();

        Assert.Equal("London", HFHelper.Root.city);
        Assert.Equal(51.51, HFHelper.Root.lat);
    }
}

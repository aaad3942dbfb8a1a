/*
 * Integration tests that run HFHelper against the WeatherApi stub: city search, the three forecast
 * calls in metric and imperial units, and the IP location lookup, including its retry when a reply
 * is empty. The fixture starts one service for the whole class and points the three environment
 * variables at it, so these tests share that process-wide state and rely on the fixture's HomeCity
 * of London.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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
        // The address is read after StartAsync, once the server has bound port 0 to a real free
        // port.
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

        // The stub's lookup returns up to ten matches by default, so the limit of four has to come
        // from HFHelper.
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

        // The stub rounds each figure after converting. At 11.6 °C metric gives 12 and imperial
        // gives round(52.88) = 53, against 12 × 1.8 + 32 = 53.6; the error never exceeds 0.5 × 1.8
        // + 0.5 = 1.4. Wind is a whole number of km/h, so its gap stays within 0.5.
        Assert.InRange(imperial.temp, metric.temp * 1.8 + 32 - 1.5, metric.temp * 1.8 + 32 + 1.5);
        Assert.InRange(imperial.windSpeed, metric.windSpeed * 0.621 - 0.5, metric.windSpeed * 0.621 + 0.5);
    }

    [Fact]
    public void Start_finds_the_city_of_this_machine()
    {
        HFHelper.GetLocation();

        Assert.Equal("London", HFHelper.Root.city);
        // For a loopback caller the stub answers with the HomeCity's coordinates from cities.json.
        Assert.Equal(51.51, HFHelper.Root.lat);
    }

    [Fact]
    public void Start_tries_an_empty_location_reply_again_a_second_later()
    {
        var address = Environment.GetEnvironmentVariable("WEATHER_IP_API");
        var empty = new TcpListener(IPAddress.Loopback, 0);
        empty.Start();
        var tries = 0;
        // A location service whose replies have no content.
        Task.Factory.StartNew(() =>
        {
            while (true)
            {
                using var client = empty.AcceptTcpClient();
                // The request is read before replying so the client can finish sending.
                // Content-Length 0 then gives the empty reply that HFHelper retries.
                client.GetStream().Read(new byte[4096], 0, 4096);
                client.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                Interlocked.Increment(ref tries);
            }
        }, TaskCreationOptions.LongRunning);
        Environment.SetEnvironmentVariable("WEATHER_IP_API", $"http://{empty.LocalEndpoint}");
        // Clearing Root means the last assertion passes only if this run of GetLocation stored a
        // new reply.
        HFHelper.Root = null;
        var start = new Thread(HFHelper.GetLocation);
        start.Start();
        Thread.Sleep(2500);
        // Restoring the fixture's address lets the next retry reach the WeatherApi stub and end
        // the loop.
        Environment.SetEnvironmentVariable("WEATHER_IP_API", address);

        // Join returns false if GetLocation is still retrying after five more seconds.
        Assert.True(start.Join(5000));
        empty.Stop();
        // One try a second, so at most three in the 2.5 s before the service answers.
        Assert.InRange(tries, 1, 3);
        Assert.Equal("London", HFHelper.Root.city);
    }
}

/*
 * Checks CustomActionHelper through its CustomAction event: Adds made in quick succession end in
 * one call with the last value, and an Add made inside the handler still gets its own call
 * afterwards.
 */
using System.Collections.Concurrent;
using System.Threading;
using Weather.Client.Utility;
using Xunit;

namespace Weather.Client.Tests;

public class CustomActionHelperTests
{
    [Fact]
    public void Adds_in_quick_succession_end_in_one_call_with_the_last_value()
    {
        var helper = new CustomActionHelper();
        var calls = new ConcurrentQueue<string>();
        helper.CustomAction += calls.Enqueue;

        helper.Add("Lo");
        helper.Add("Lon");
        helper.Add("London");
        // The call comes 800 to 1200 ms after the last Add; a second call would follow within 400 ms.
        SpinWait.SpinUntil(() => !calls.IsEmpty, 5000);
        // Waiting after the first call leaves time for any stray second call to arrive before the
        // assertion.
        Thread.Sleep(1000);

        Assert.Equal(new[] { "London" }, calls);
    }

    [Fact]
    public void An_add_while_the_action_runs_is_acted_on_after_it()
    {
        var helper = new CustomActionHelper();
        var calls = new ConcurrentQueue<string>();
        helper.CustomAction += city =>
        {
            calls.Enqueue(city);
            if (city == "Lon")
                helper.Add("London");
        };

        helper.Add("Lon");
        // SpinUntil gives up after five seconds without throwing, so a missing second call shows
        // as a failed Assert.Equal.
        SpinWait.SpinUntil(() => calls.Count == 2, 5000);

        Assert.Equal(new[] { "Lon", "London" }, calls);
    }
}

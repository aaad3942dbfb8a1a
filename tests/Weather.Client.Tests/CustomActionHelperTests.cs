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
        Thread.Sleep(1000);

        Assert.Equal(new[] { "London" }, calls);
    }
}

/*
 * Checks, with sample codes and reflection, that weather condition codes resolve to picture paths
 * through attributes on the condition enum's members.
 */
using System.Reflection;
using Weather.Client.Utility;
using Xunit;

namespace Weather.Client.Tests;

public class WeatherInfoExtendTests
{
    [Theory]
    [InlineData(308, "/BackImage/317.png")]
    [InlineData(150, "/BackImage/100.png")]
    [InlineData(12345, "/BackImage/104.png")]
    public void Background_is_the_picture_the_codes_member_names_and_Unknowns_for_a_code_it_lacks(int code, string picture)
    {
        // EndsWith accepts any prefix the lookup puts before the picture path; 12345 expects the
        // fallback picture.
        Assert.EndsWith(picture, WeatherInfoExtend.GetImageSource<BackImageAttribute>(code));
    }

    [Fact]
    public void Every_condition_names_an_icon_and_a_background()
    {
        // An enum's public static fields are exactly its members, so every condition is checked.
        Assert.All(typeof(WeatherEnum).GetFields(BindingFlags.Public | BindingFlags.Static), field =>
        {
            Assert.NotNull(field.GetCustomAttribute<IconAttribute>());
            Assert.NotNull(field.GetCustomAttribute<BackImageAttribute>());
        });
    }
}

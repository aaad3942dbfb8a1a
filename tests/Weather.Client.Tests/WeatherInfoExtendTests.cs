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
        Assert.EndsWith(picture, WeatherInfoExtend.GetImageSource<BackImageAttribute>(code));
    }
}

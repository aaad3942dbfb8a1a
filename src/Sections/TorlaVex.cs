using System.Threading.Tasks;
using Weather.Client.Utility;

namespace Weather.Client.Sections;

/// <summary>
/// Initialises what the shell needs before it is built.
/// </summary>
public class TorlaVex
{
    public static TorlaVex Instance { get; } = new TorlaVex();

    /// <summary>
    /// Finds the device's city off the UI thread; the first weather fetch reads it from HFHelper.Root.
    /// </summary>
    public Task InitTorlaVexAsync()
    {
        return Task.Run(HFHelper.GetLocation);
    }
}

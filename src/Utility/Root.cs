namespace Weather.Client.Utility
{
    /// <summary>
    /// Reply of the IP location service: the device's city and its coordinates.
    /// </summary>
    public class Root
    {
        public string country { get; set; }
        public string city { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
    }
}

/*
 * Holds one city match from the lookup reply. HFHelper.GetCityName returns these, and
 * MainViewModel reads name, country, lon and lat from them to fetch weather and rebuild Root.
 */
namespace Weather.Client.Utility
{
    public class LocationItem
    {
        public string name { get; set; }
        public string id { get; set; }
        public double lat { get; set; }
        public double lon { get; set; }
        public string adm2 { get; set; }
        public string adm1 { get; set; }
        public string country { get; set; }
        public string tz { get; set; }
        public string utcOffset { get; set; }
        public string isDst { get; set; }
        public string type { get; set; }
        public string rank { get; set; }
        public string fxLink { get; set; }
    }
}

using System.Windows.Media;

namespace Weather.Client.Model
{
    /// <summary>
    /// One of the publisher's other products, in the UI language, as the More page lists it.
    /// </summary>
    public class Product
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string StoreAddress { get; set; }
        public ImageSource Image { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Weather.Client.Model
{
    /// <summary>
    /// One entry of the product list in Properties.Resources.Products.
    /// </summary>
    public class ProductModel
    {
        public string ProductHyperLink { get; set; }
        /// <summary>
        /// Path of the thumbnail among the program's resources.
        /// </summary>
        public string Thumbnail { get; set; }
        /// <summary>
        /// Texts keyed by culture name, such as "en-US".
        /// </summary>
        public Dictionary<string, ProductInformationModel> MultiLanguageDictionary { get; set; }
        public ImageSource ThumbBitmapSource => new BitmapImage(new Uri($"pack://application:,,,/{Thumbnail}"));
    }

    public class ProductInformationModel
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
    }
}

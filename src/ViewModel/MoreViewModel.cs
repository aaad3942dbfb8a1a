/*
 * Fills a list of other products from a JSON resource built into the app. It picks each product's
 * display text by the UI language, with an English fallback, and opens store or website addresses
 * with the system's default handler. The list loads lazily on the first read of OtherProducts, and
 * that same pass also sets TitleModel.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Weather.Client.Model;
using Weather.Client.Utility;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Weather.Client.ViewModel
{
    public class MoreViewModel : ViewModelBase
    {
        #region 属性
        private TitleModel titleModel;
        public TitleModel TitleModel
        {
            get { return titleModel; }
            set { Set(ref titleModel, value); }
        }

        private ObservableCollection<Product> otherProducts;
        public ObservableCollection<Product> OtherProducts
        {
            get
            {
                // InitLoadOtherProducts assigns OtherProducts through its setter, so the field is
                // filled before this return.
                if (otherProducts == null)
                    InitLoadOtherProducts();
                return otherProducts;
            }
            set { Set(ref otherProducts, value); }
        }
        #endregion

        #region 命令
        public MoreViewModel()
        {
            OpenOtherProductCommand = new RelayCommand<Product>(OpenOtherProductCommandExcuted);
            OfficeWebsiteCommand = new RelayCommand(OfficeWebsiteCommandExcuted);
        }
        public RelayCommand OfficeWebsiteCommand { get; private set; }
        /// <summary>
        /// 打开官方网站
        /// </summary>
        private void OfficeWebsiteCommandExcuted()
        {
            System.Diagnostics.Process.Start("https://www.vendor-apps.example/cn/");
        }
        public RelayCommand<Product> OpenOtherProductCommand { get; private set; }
        /// <summary>
        /// 打开其他应用商店
        /// </summary>
        /// <param name="obj"></param>
        private void OpenOtherProductCommandExcuted(Product obj)
        {
            // Process.Start on an address lets the shell open it, usually in the default browser
            // or store app.
            System.Diagnostics.Process.Start(obj.StoreAddress);
        }
        #endregion

        #region 方法
        public void InitLoadOtherProducts()
        {
            //初始化其他应用商店
            var productModels = JsonConvert.DeserializeObject<List<ProductModel>>(Properties.Resources.Products);
            string lang = LanguageHelper.GetLanguage(LanguageHelper.CultureName);
            TitleModel = ProductService.GetTitleModel(lang);

            var langs = new List<string>() { "zh-CN", "ja-JP", "ko-KR", "ru-RU", "fr-FR", "de-DE", "th-TH", "vi-VN", "es-ES", "pt-PT", "en-US" };
            // The short language code is matched by prefix to the first full culture in the list,
            // for example "ja" to "ja-JP". A language not in the list leaves lang null.
            lang = langs.Find(item => item.StartsWith(lang));
            List<Product> products = new List<Product>();
            foreach (var item in productModels)
            {
                ProductInformationModel productInformation = null;
                // Any language missing from a product's dictionary uses its "en-US" text, which
                // must exist or the indexer below throws KeyNotFoundException.
                if (item.MultiLanguageDictionary.Keys.Contains(lang))
                {
                    productInformation = item.MultiLanguageDictionary[lang];
                }
                else
                {
                    productInformation = item.MultiLanguageDictionary["en-US"];
                }
                products.Add(new Product
                {
                    Title = productInformation.DisplayName,
                    Description = productInformation.Description,
                    StoreAddress = item.ProductHyperLink,
                    Image = item.ThumbBitmapSource
                });
            }
            OtherProducts = new ObservableCollection<Product>(products);
        }
        #endregion
    }
}

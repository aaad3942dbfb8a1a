namespace Weather.Client.Model
{
    public static class ProductService
    {
        /// <summary>
        /// The More page's texts for a language code, English for a language without its own.
        /// </summary>
        public static TitleModel GetTitleModel(string lang)
        {
            if (lang == "zh")
                return new TitleModel { Title = "更多应用", OfficeWebsite = "官方网站" };
            return new TitleModel { Title = "More apps", OfficeWebsite = "Official website" };
        }
    }
}

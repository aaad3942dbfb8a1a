namespace Weather.Client.Model
{
    /// <summary>
    /// Texts of the More page in the UI language.
    /// </summary>
    public class TitleModel
    {
        public string Title { get; set; }
        public string OfficeWebsite { get; set; }
    }
}

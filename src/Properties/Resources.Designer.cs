using System.Resources;

namespace Weather.Client.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                    resourceManager = new ResourceManager("Weather.Client.Properties.Resources", typeof(Resources).Assembly);
                return resourceManager;
            }
        }

        /// <summary>
        /// The publisher's other products as JSON, read by MoreViewModel.
        /// </summary>
        internal static string Products => ResourceManager.GetString("Products");
    }
}

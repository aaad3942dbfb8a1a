using Prism.Ioc;
using Prism.Modularity;
using Weather.Client.ViewModel;

namespace Weather.Client.Profiles;

/// <summary>
/// Makes the view models available: the one ViewModelLocator that App.Locator and every view
/// binding use.
/// </summary>
public class ViewModelProfile : IModule
{
    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.RegisterSingleton<ViewModelLocator>();
    }
}

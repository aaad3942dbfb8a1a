// Stand-in for Prism.Unity (Prism's WPF application base with its container), which the package
// registry does not serve. It holds only the members Weather.Client calls: PrismApplication builds
// a container and a module catalog, runs the modules, then creates the shell and shows it.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using Prism.Ioc;
using Prism.Modularity;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterSingleton(Type type);
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);
    }

    public static class ContainerExtensions
    {
        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) => registry.RegisterSingleton(typeof(T));

        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
    }

    /// <summary>
    /// Creates a type with its parameterless constructor; a type registered as a singleton is
    /// created once and then handed out again.
    /// </summary>
    public class Container : IContainerRegistry, IContainerProvider
    {
        private readonly Dictionary<Type, Lazy<object>> singletons = new Dictionary<Type, Lazy<object>>();

        public IContainerRegistry RegisterSingleton(Type type)
        {
            singletons[type] = new Lazy<object>(() => Activator.CreateInstance(type));
            return this;
        }

        public object Resolve(Type type) => singletons.TryGetValue(type, out var singleton) ? singleton.Value : Activator.CreateInstance(type);
    }
}

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    public interface IModuleCatalog
    {
        IModuleCatalog AddModule<T>() where T : IModule, new();
    }

    public class ModuleCatalog : IModuleCatalog
    {
        internal List<IModule> Modules { get; } = new List<IModule>();

        public IModuleCatalog AddModule<T>() where T : IModule, new()
        {
            Modules.Add(new T());
            return this;
        }
    }
}

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        private readonly Container container = new Container();

        public IContainerProvider Container => container;

        protected abstract Window CreateShell();

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var moduleCatalog = new ModuleCatalog();
            ConfigureModuleCatalog(moduleCatalog);
            foreach (var module in moduleCatalog.Modules)
                module.RegisterTypes(container);
            MainWindow = CreateShell();
            MainWindow.Show();
        }
    }
}

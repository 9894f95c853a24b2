using System;
using System.Windows;

namespace Melnotro.Controls.Wpf.Themes
{
    /// <summary>Shares resource dictionaries with every WPF view of the process.</summary>
    public static class ThemeManager
    {
        private const string CommonResources = "/Melnotro.Controls.Wpf;component/Resources/Common.xaml";

        /// <summary>The layout of the host's current UI theme.</summary>
        public static string LayoutId { get; set; } = "Default";

        /// <summary>Loads a resource dictionary from a component URI such as "/Assembly;component/Path.xaml".</summary>
        public static ResourceDictionary GetAssemblyDictionary(string componentUri)
        {
            return new ResourceDictionary { Source = new Uri(componentUri, UriKind.RelativeOrAbsolute) };
        }

        /// <summary>The resources of a theme layout. This library has one set of resources for every layout.</summary>
        public static ResourceDictionary GetThemeResourceDictionary(string layoutId)
        {
            return GetAssemblyDictionary(CommonResources);
        }

        /// <summary>Adds the dictionary to the application's resources, creating the application object when the host has none.</summary>
        public static void MergedDictionary(ResourceDictionary dictionary)
        {
            var application = Application.Current ?? new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            if (!application.Resources.MergedDictionaries.Contains(dictionary))
                application.Resources.MergedDictionaries.Add(dictionary);
        }
    }
}

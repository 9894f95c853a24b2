using System;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Controls.Wpf.Resources
{
    /// <summary>
    /// The library's shared resources for code: a value the application defines under the key wins,
    /// otherwise the library's own from Resources/Common.xaml.
    /// </summary>
    public static class DynamicResource
    {
        private static readonly Lazy<ResourceDictionary> Common = new Lazy<ResourceDictionary>(
            () => new ResourceDictionary { Source = new Uri("/Melnotro.Controls.Wpf;component/Resources/Common.xaml", UriKind.Relative) });

        public static double NormalFontSize => Find<double>(nameof(NormalFontSize));

        public static SolidColorBrush ButtonForeground => Find<SolidColorBrush>(nameof(ButtonForeground));

        public static SolidColorBrush ButtonNormalBorder => Find<SolidColorBrush>(nameof(ButtonNormalBorder));

        public static SolidColorBrush ControlFocusedBrush => Find<SolidColorBrush>(nameof(ControlFocusedBrush));

        public static SolidColorBrush ControlNormalBorder => Find<SolidColorBrush>(nameof(ControlNormalBorder));

        public static SolidColorBrush ControlNormalForeground => Find<SolidColorBrush>(nameof(ControlNormalForeground));

        public static SolidColorBrush ExpanderNormalBackground => Find<SolidColorBrush>(nameof(ExpanderNormalBackground));

        public static SolidColorBrush PanelPropertiesBackground => Find<SolidColorBrush>(nameof(PanelPropertiesBackground));

        public static SolidColorBrush TextBoxNormalForeground => Find<SolidColorBrush>(nameof(TextBoxNormalForeground));

        private static T Find<T>(string key)
        {
            return Application.Current?.TryFindResource(key) is T value ? value : (T)Common.Value[key];
        }
    }
}

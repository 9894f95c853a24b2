using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VaultExplorer.Common.Wpf.Utils
{
    public static class UIElementExtensions
    {
        /// <summary>Takes the element out of the panel or content control holding it, so it can be placed elsewhere.</summary>
        public static UIElement EnsureNoParent(this UIElement element)
        {
            var parent = element == null ? null : (VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element));
            switch (parent)
            {
                case Panel panel:
                    panel.Children.Remove(element);
                    break;
                case ContentControl control:
                    control.Content = null;
                    break;
                case ContentPresenter presenter:
                    presenter.Content = null;
                    break;
                case Decorator decorator:
                    decorator.Child = null;
                    break;
            }
            return element;
        }

        /// <summary>Gives a dialog (window, context menu) the resources of the host's current theme layout.</summary>
        public static void ApplyDialogsTheme(this FrameworkElement element)
        {
            var theme = Melnotro.Controls.Wpf.Themes.ThemeManager.GetThemeResourceDictionary(Melnotro.Controls.Wpf.Themes.ThemeManager.LayoutId);
            if (!element.Resources.MergedDictionaries.Any(d => d.Source == theme.Source))
                element.Resources.MergedDictionaries.Add(theme);
        }
    }
}

namespace VaultExplorer.Common.Utils
{
    public static class PaintHelper
    {
        /// <summary>The HTML colour of the host's colour text (the colour number as text); black for none.</summary>
        public static string GetRevisionStateTrueHtmlColor(string dxpColorText)
        {
            return GetRevisionStateTrueHtmlColor(int.TryParse(dxpColorText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var color) ? color : 0);
        }

        /// <summary>A host colour (0x00BBGGRR) as an HTML colour "#RRGGBB".</summary>
        public static string GetRevisionStateTrueHtmlColor(int color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF);
        }
    }
}

/*
 * Registers the dialog service that supply-chain view models later fetch from the default
 * DevExpress service container, and merges this assembly's resource dictionary through the theme
 * manager.
 */
using Melnotro.Controls.Wpf.Themes;
using Melnotro.Edp.PartSearch.Views.Dialogs;
using DevExpress.Mvvm;

namespace Melnotro.Edp.PartSearch.Views
{
    public static class PartSearchViewInitialization
    {
        public static void Init()
        {
            // This must run before any Add command opens a dialog, because the base view model
            // looks the modal dialog service up in this container.
            ServiceContainer.Default.RegisterService(new DialogService(), false);
            ThemeManager.MergedDictionary(ThemeManager.GetAssemblyDictionary("/Melnotro.Edp.PartSearch.Views;component/Resources.xaml"));
        }
    }
}

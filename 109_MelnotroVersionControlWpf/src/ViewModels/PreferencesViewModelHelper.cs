/*
 * Groups string keys for version-control preferences: one server name and four setup-form
 * identifiers, each form identifier equal to its constant's name.
 */
namespace Melnotro.VersionControl.Wpf.ViewModels
{
    public static class PreferencesViewModelHelper
    {
        public const string ServerName = "VersionControl";
        public const string ProviderSetupForm = "ProviderSetupForm";
        public const string RegisteredDesignVaultsForm = "RegisteredDesignVaultsForm";
        public const string SvnDbLibSetupForm = "SvnDbLibSetupForm";
        public const string LocalHistorySetupForm = "LocalHistorySetupForm";
    }
}

/*
 * Holds a registry key format string whose {0} placeholder takes a subpath under
 * HKEY_CURRENT_USER.
 */
namespace Melnotro.Edp.ComponentSearch.View.Dialogs
{
    internal static class DialogSettingsConstants
    {
        public static string ReplcaDialogSettingKeyFormat { get; } = @"HKEY_CURRENT_USER\{0}\Forms\ReplaceDialog";
    }
}

using RT_UIThemes;

// The host's UI themes as the module code names them (namespace DXP.DxpThemeManager; DXP.dll's
// DxpThemeManager class of that full name is shadowed here, warning CS0435). Built into 078 and 121.
namespace DXP.DxpThemeManager
{
    internal static class ThemeManager
    {
        /// <summary>The host's current UI theme; null when the host has no themes.</summary>
        public static IUITheme CurrentUITheme()
        {
            return (GlobalVars.Client as IUIThemeManager)?.CurrentUITheme();
        }
    }
}

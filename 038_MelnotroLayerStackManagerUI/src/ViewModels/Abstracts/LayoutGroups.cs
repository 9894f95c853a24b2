/*
 * String keys naming layout groups. Each constant equals its own member name, so callers refer to
 * groups without repeating literal strings.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels.Abstracts
{
    public static class LayoutGroups
    {
        public const string Main = "Main";
        public const string LibraryMain = "LibraryMain";
        public const string MainSettings = "MainSettings";
        public const string LayerGridFooter = "LayerGridFooter";
        public const string LayerStacks = "LayerStacks";
        public const string PropertiesPanel = "PropertiesPanel";
    }
}

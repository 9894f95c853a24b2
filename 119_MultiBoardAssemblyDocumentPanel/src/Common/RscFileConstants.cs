/*
 * Holds one string constant used as a context-menu resource name.
 */
namespace MultiBoardAssembly.DocumentPanel.Common
{
    public static class RscFileConstants
    {
        public const string MbaTreeViewGenericItemContextMenu = @"MNMBATreeViewGenericItem";
    }
}

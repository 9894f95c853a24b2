/*
 * Holds fixed names for the plugin server, its options file, option pages, the tree panel header
 * and global configuration headers. It also declares a factory interface that takes an IClient and
 * an enumeration of the move, mate and measure modes.
 */
namespace CSharpPlugin
{
    public static class Consts
    {
        public const string ServerName = "MultiBoardAssembly";
        public const string OptionsIniFileName = "MBA.Ini";
        public const string GeneralOptionsPageName = "General";
        public const string ViewConfigurationOptionsPageName = "ViewConfiguration";
        public const string TreePanelHeader = "Multiboard Assembly";

        public const string GlobalGeneralConfigurationHeader = "General";
        public const string GlobalViewConfigurationHeader = "View Configuration";
    }

    public interface IPluginFactory
    {
        /// <summary>
        /// Returns object, so the caller must cast the result itself.
        /// </summary>
        object InvokePluginFactory(RT_ClientServerInterface.IClient client);
    }
    public enum OperationMode 
    {
        MoveAssemblies,
        MateAssemblies,
        MoveComponents,
        MateComponents,
        MeasureDistance,
        MeasureDistanceMoveComponents
    }  
}

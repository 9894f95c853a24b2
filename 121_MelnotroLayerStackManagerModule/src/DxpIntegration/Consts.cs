/*
 * Shared string constants for stackup file extensions, the stackup document title format and the
 * PCB server name.
 */
namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    public class Consts
    {
        public const string LsmExtension = "stackup";
        public const string PcbLsmExtension = "pcbstackup";
        /// <summary>
        /// The {0} placeholder is filled by string.Format, typically with a document name.
        /// </summary>
        public const string PcbLsmDocumentName = "{0} [Stackup]";
        public const string PcbServerName = "PCB";
        public const string DebugDumpPath = @"C:\Temp\LsmDebugDump\";
    }
}

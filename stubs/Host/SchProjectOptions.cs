// Stand-in for the CAD host: the compile options of a project as the schematic compiler reads them from the host's project
// (RT_Workspace.IProject): its net identifier scope (hierarchy mode) from the project file; the other options as a project
// that does not set them has them.
using System.Globalization;
using RT_ClientServerInterface;
using RT_Workspace;

namespace Melnotro.HostStandIn
{
    public partial class WorkspaceProject
    {
        /// <summary>
        /// "HierarchyMode=&lt;n&gt;" in section [Design] of the project file, n the host's mode
        /// (0 automatic, 1 flat, 2 hierarchical, 3 global, 4 strict hierarchical); automatic
        /// when the file does not set it.
        /// </summary>
        public TFlattenMode DM_HierarchyMode()
        {
            string value;
            int mode;
            return new IniFile(fullPath).TryGet("Design", "HierarchyMode", out value)
                   && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out mode)
                ? (TFlattenMode)mode
                : TFlattenMode.eFlatten_Smart;
        }

        public bool DM_GetAllowPortNetNames() => false;

        public bool DM_GetAllowSheetEntryNetNames() => true;

        public bool DM_GetAppendSheetNumberToLocalNets() => false;

        public TChannelRoomNamingStyle DM_ChannelRoomNamingStyle() => TChannelRoomNamingStyle.eChannelRoomNamingStyle_FlatNumericWithNames;

        public string DM_ChannelRoomLevelSeperator() => "_";

        /// <summary>Empty: the compiler takes its default format.</summary>
        public string DM_ChannelDesignatorFormat() => string.Empty;

        /// <summary>None: the compiler reads the annotation file beside the project file.</summary>
        public IAnnotationManager DM_GetAnnotationManager() => null;

        /// <summary>Every kind at the level the compiler gives a kind without a setting.</summary>
        public TErrorLevel DM_ErrorLevels(TErrorKind argErrorKind) => TErrorLevel.eErrorLevelError;

        public bool DM_ReportSuppressedErrorsInMessages() => false;

        public IProjectClassGenerationOptions DM_GetProjectClassGenerationOptions() => null;

        public IDocumentClassGenerationOptions DM_DocumentClassGenerationOptions(string argDocumentPath) => null;

        public int DM_DeviceSheetFolderCount() => 0;
    }
}

using System;
using System.Collections.Generic;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Core.ProjectContent.Project;
using RT_ClientServerInterface;
using RT_Workspace;

namespace Melnotro.Sch.Data.Project.Project
{
    /// <summary>
    /// The compile options of a schematic project: net naming, channel naming, error reporting,
    /// class generation, project parameters and the options of each project document.
    /// </summary>
    public class ProjectOptions
    {
        private readonly Dictionary<string, DocumentOptions> documentsOptions = new Dictionary<string, DocumentOptions>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public const string DefaultChannelDesignatorFormat = "$Component_$RoomName";

        public bool AllowPortsToNameNets { get; set; }
        public bool AllowSheetEntriesToNameNets { get; set; } = true;
        public bool AppendSheetNumbersToLocalNets { get; set; }
        public bool AllowSinglePinNets { get; set; }
        public bool HigherLevelNamesTakePriority { get; set; }
        public bool PowerPortNamesTakePriority { get; set; }
        public bool AutoSheetNumbering { get; set; }
        public bool ReportSuppressedErrorsInMessages { get; set; }
        public TFlattenMode HierarchyMode { get; set; }
        public TChannelRoomNamingStyle ChannelRoomNamingStyle { get; set; }
        public string ChannelRoomLevelSeparator { get; set; } = "_";
        public string ChannelDesignatorFormat { get; set; }
        public List<SheetFolderInfo> DeviceSheetsFolders { get; set; } = new List<SheetFolderInfo>();
        public List<SheetFolderInfo> ManageSheetFolders { get; set; } = new List<SheetFolderInfo>();
        public ErrorReportingOptions ErrorReporting { get; } = new ErrorReportingOptions();
        public ErcConnectionMatrix ERCConnectionMatrix { get; } = new ErcConnectionMatrix();
        public bool WereErrorLevelsModified { get; set; }
        public ProjectClassGenOptions ClassGenOptions { get; set; }

        public static ProjectOptions CreateDefaultProjectOptions() => new ProjectOptions();

        public string GetChannelDesignatorFormatOrDefault() =>
            string.IsNullOrEmpty(ChannelDesignatorFormat) ? DefaultChannelDesignatorFormat : ChannelDesignatorFormat;

        public ICollection<DocumentOptions> GetDocumentsOptions() => documentsOptions.Values;

        public void SetDocumentsOptions(IEnumerable<DocumentOptions> options)
        {
            documentsOptions.Clear();
            foreach (var option in options)
            {
                documentsOptions[option.DocumentFullPath] = option;
            }
        }

        /// <summary>The options of the document; a document without options gets default ones.</summary>
        public DocumentOptions GetOrAddDocumentOptions(string documentFullPath, bool addDefaults)
        {
            if (!documentsOptions.TryGetValue(documentFullPath, out var options))
            {
                options = new DocumentOptions(documentFullPath);
                documentsOptions[documentFullPath] = options;
            }
            return options;
        }

        public void SetParametersMap(Dictionary<string, string> map) =>
            parameters = new Dictionary<string, string>(map, StringComparer.OrdinalIgnoreCase);

        public IEnumerable<string> GetParametersNames() => parameters.Keys;

        public bool TryGetParameter(string name, ref string value)
        {
            if (parameters.TryGetValue(name, out var found))
            {
                value = found;
                return true;
            }
            return false;
        }
    }

    /// <summary>The options a project keeps for one of its documents.</summary>
    public class DocumentOptions
    {
        public DocumentOptions(string documentFullPath)
        {
            DocumentFullPath = documentFullPath;
        }

        public string DocumentFullPath { get; }
        public bool IsDeviceSheet { get; private set; }
        public string DocumentUniqueId { get; set; } = string.Empty;
        public DocumentClassGenerationOptions ClassGenerationOptions { get; } = new DocumentClassGenerationOptions();

        public void SetAsDeviceSheet() => IsDeviceSheet = true;
    }

    public class DocumentClassGenerationOptions
    {
        public bool CompClassAutoEnabled { get; set; }
        public bool CompClassAutoRoomEnabled { get; set; }
        public TDocAutoNetClassScope NetClassAutoScope { get; set; }
        public bool GenerateClassCluster { get; set; }
    }

    /// <summary>Error level of each error kind; kinds never set report as errors.</summary>
    public class ErrorReportingOptions
    {
        private readonly Dictionary<TErrorKind, TErrorLevel> levels = new Dictionary<TErrorKind, TErrorLevel>();

        public void SetErrorLevel(TErrorKind kind, TErrorLevel level) => levels[kind] = level;

        public TErrorLevel GetErrorLevel(TErrorKind kind) => levels.TryGetValue(kind, out var level) ? level : TErrorLevel.eErrorLevelError;

        public TErrorLevel GetErrorLevelByErrorKind(TErrorKind kind) => GetErrorLevel(kind);
    }

    /// <summary>Error level reported when two kinds of connection meet (the ERC matrix).</summary>
    public class ErcConnectionMatrix
    {
        private readonly Dictionary<(TConnectionCode, TConnectionCode), TErrorLevel> levels = new Dictionary<(TConnectionCode, TConnectionCode), TErrorLevel>();

        public void SetErrorLevel(TConnectionCode row, TConnectionCode column, TErrorLevel level) => levels[(row, column)] = level;

        public TErrorLevel GetErrorLevel(TConnectionCode row, TConnectionCode column) =>
            levels.TryGetValue((row, column), out var level) ? level : TErrorLevel.eErrorLevelNoReport;

        public TErrorLevel ErrorLevel(TConnectionCode row, TConnectionCode column) => GetErrorLevel(row, column);
    }
}

namespace Melnotro.Sch.Core.ProjectContent.Project
{
    public class ProjectClassGenOptions
    {
        public bool CompClassManualEnabled { get; set; }
        public bool CompClassManualRoomEnabled { get; set; }
        public bool NetClassAutoBusEnabled { get; set; }
        public bool NetClassAutoCompEnabled { get; set; }
        public bool NetClassAutoNamedHarnessEnabled { get; set; }
        public bool NetClassManualEnabled { get; set; }
        public bool NetClassSeparateForBusSections { get; set; }
    }
}

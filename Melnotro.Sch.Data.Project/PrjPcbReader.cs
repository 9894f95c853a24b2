using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RT_Workspace;

namespace Melnotro.Sch.Data.Project.Project
{
    /// <summary>A document of a project file, with its full path.</summary>
    public class DocumentInfo
    {
        public DocumentInfo(string fullPath, bool isDeviceSheet, string documentUniqueId = "")
        {
            FullPath = fullPath;
            IsDeviceSheet = isDeviceSheet;
            DocumentUniqueId = documentUniqueId ?? string.Empty;
        }

        public string DocumentUniqueId { get; }

        public string FullPath { get; }
        public bool IsDeviceSheet { get; }

        /// <summary>Size of the file in bytes, filled in by readers that order documents by size.</summary>
        public long FileSize { get; set; }

        /// <summary>Same documents in the same order (paths compared ignoring case).</summary>
        public static bool AreTheSame(List<DocumentInfo> documents1, List<DocumentInfo> documents2)
        {
            if (documents1.Count != documents2.Count) return false;
            for (int i = 0; i < documents1.Count; i++)
            {
                if (!string.Equals(documents1[i].FullPath, documents2[i].FullPath, StringComparison.OrdinalIgnoreCase)
                    || documents1[i].IsDeviceSheet != documents2[i].IsDeviceSheet)
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// The sections of a project file: "[Name]" headers followed by "Key=Value" lines.
    /// </summary>
    public class PrjPcbContent
    {
        private readonly string projectFilePath;
        private readonly List<KeyValuePair<string, Dictionary<string, string>>> sections;

        public PrjPcbContent(string projectFilePath, List<KeyValuePair<string, Dictionary<string, string>>> sections)
        {
            this.projectFilePath = projectFilePath;
            this.sections = sections;
        }

        private IEnumerable<Dictionary<string, string>> Sections(string prefix) =>
            sections.Where(s => s.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                                && s.Key.Substring(prefix.Length).All(char.IsDigit))
                    .Select(s => s.Value);

        private static string Get(Dictionary<string, string> section, string key) =>
            section.TryGetValue(key, out var value) ? value : string.Empty;

        private static bool GetBool(Dictionary<string, string> section, string key) =>
            Get(section, key) == "1" || string.Equals(Get(section, key), "true", StringComparison.OrdinalIgnoreCase);

        /// <summary>Document paths of the "[DocumentN]" sections, made absolute against the project folder.</summary>
        public List<DocumentInfo> GetDocumentsInfoList()
        {
            string folder = Path.GetDirectoryName(projectFilePath) ?? string.Empty;
            return Sections("Document")
                .Where(s => !string.IsNullOrEmpty(Get(s, "DocumentPath")))
                .Select(s => new DocumentInfo(Path.GetFullPath(Path.Combine(folder, Get(s, "DocumentPath"))), GetBool(s, "IsDeviceSheet"), Get(s, "DocumentUniqueId")))
                .ToList();
        }

        public List<DocumentOptions> CollectDocumentsOptions()
        {
            var result = new List<DocumentOptions>();
            foreach (var info in GetDocumentsInfoList())
            {
                var options = new DocumentOptions(info.FullPath) { DocumentUniqueId = info.DocumentUniqueId };
                if (info.IsDeviceSheet)
                {
                    options.SetAsDeviceSheet();
                }
                result.Add(options);
            }
            return result;
        }

        /// <summary>Project options from the "[Design]" section, project parameters from "[ParameterN]".</summary>
        public ProjectOptions GetProjectOptions()
        {
            var options = ProjectOptions.CreateDefaultProjectOptions();
            var design = sections.Where(s => s.Key.Equals("Design", StringComparison.OrdinalIgnoreCase)).Select(s => s.Value).FirstOrDefault();
            if (design != null)
            {
                options.AllowPortsToNameNets = GetBool(design, "AllowPortNetNames");
                options.AllowSheetEntriesToNameNets = GetBool(design, "AllowSheetEntryNetNames");
                options.AppendSheetNumbersToLocalNets = GetBool(design, "AppendSheetNumberToLocalNets");
                options.AllowSinglePinNets = GetBool(design, "NetlistSinglePinNets");
                options.HigherLevelNamesTakePriority = GetBool(design, "NameNetsHierarchically");
                options.PowerPortNamesTakePriority = GetBool(design, "PowerPortNamesTakePriority");
                options.AutoSheetNumbering = GetBool(design, "AutoSheetNumbering");
                options.ChannelDesignatorFormat = Get(design, "ChannelDesignatorFormatString");
                if (design.TryGetValue("ChannelRoomLevelSeperator", out var separator))
                {
                    options.ChannelRoomLevelSeparator = separator;
                }
            }
            options.SetDocumentsOptions(CollectDocumentsOptions());
            options.SetParametersMap(Sections("Parameter").Where(s => !string.IsNullOrEmpty(Get(s, "Name")))
                .GroupBy(s => Get(s, "Name"), StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => Get(g.Last(), "Value"), StringComparer.OrdinalIgnoreCase));
            return options;
        }

        /// <summary>Variants of the "[ProjectVariantN]" sections, with their "VariationN" and "ParamVariationN" entries.</summary>
        public List<ProjectVariantData> GetProjectVariants()
        {
            var variants = new List<ProjectVariantData>();
            foreach (var section in Sections("ProjectVariant"))
            {
                var variant = new ProjectVariantData { UniqueId = Get(section, "UniqueId"), Description = Get(section, "Description"), Index = variants.Count };
                for (int i = 1; section.TryGetValue("Variation" + i, out var variation); i++)
                {
                    var fields = ParseFields(variation);
                    var data = new VariationData
                    {
                        Designator = Get(fields, "Designator"),
                        UniqueId = Get(fields, "UniqueId"),
                        Kind = (TVariationKind)(int.TryParse(Get(fields, "Kind"), out var kind) ? kind : 0),
                        AlternatePart = Get(fields, "AlternatePart"),
                    };
                    for (int j = 1; section.TryGetValue("ParamVariation" + j, out var parameter); j++)
                    {
                        var parameterFields = ParseFields(parameter);
                        if (Get(parameterFields, "ParameterDesignator").Equals(data.Designator, StringComparison.OrdinalIgnoreCase))
                        {
                            data.Parameters[Get(parameterFields, "ParameterName")] = Get(parameterFields, "VariantValue");
                        }
                    }
                    variant.Variations.Add(data);
                }
                variants.Add(variant);
            }
            return variants;
        }

        /// <summary>Sheet unique ids kept for documents, "[UniqueIdsMappings]" "DocumentPath=UniqueId".</summary>
        public Dictionary<string, string> GetUniqueIdsMappings()
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var section in sections.Where(s => s.Key.Equals("UniqueIdsMappings", StringComparison.OrdinalIgnoreCase)))
            {
                foreach (var pair in section.Value)
                {
                    result[pair.Key] = pair.Value;
                }
            }
            return result;
        }

        /// <summary>Fields of a "A=1|B=2" value.</summary>
        private static Dictionary<string, string> ParseFields(string value)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var field in value.Split('|'))
            {
                int eq = field.IndexOf('=');
                if (eq > 0)
                {
                    result[field.Substring(0, eq)] = field.Substring(eq + 1);
                }
            }
            return result;
        }
    }

    public class PrjPcbReader
    {
        private readonly string projectFilePath;

        private PrjPcbReader(string projectFilePath)
        {
            this.projectFilePath = projectFilePath;
        }

        public static PrjPcbReader Create(string projectFilePath) => new PrjPcbReader(projectFilePath);

        public PrjPcbContent Read()
        {
            var sections = new List<KeyValuePair<string, Dictionary<string, string>>>();
            Dictionary<string, string> current = null;
            foreach (var rawLine in File.Exists(projectFilePath) ? File.ReadAllLines(projectFilePath) : new string[0])
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    sections.Add(new KeyValuePair<string, Dictionary<string, string>>(line.Substring(1, line.Length - 2), current));
                }
                else if (current != null && line.IndexOf('=') > 0)
                {
                    int eq = line.IndexOf('=');
                    current[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            return new PrjPcbContent(projectFilePath, sections);
        }

        public List<DocumentInfo> GetDocumentsInfoList() => Read().GetDocumentsInfoList();
    }
}

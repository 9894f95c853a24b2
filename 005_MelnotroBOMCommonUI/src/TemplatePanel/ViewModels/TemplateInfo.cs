using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melnotro.BOM.Common.UI.TemplatePanel.ViewModels
{
    /// <summary>Where a report template comes from.</summary>
    public enum TemplateLocation
    {
        None,
        Project,
        ThisMachine,
        Vault,
    }

    /// <summary>
    /// A spreadsheet template for BOM reports: a file (relative names are taken in the project's
    /// folder), one of the templates installed with the program, or an item of a vault.
    /// </summary>
    public sealed class TemplateInfo : IEquatable<TemplateInfo>
    {
        public static TemplateInfo NoTemplate { get; } = new TemplateInfo(string.Empty, TemplateLocation.None, false);

        private TemplateInfo(string fileName, TemplateLocation location, bool isSystem, string vaultGuid = null, string revisionGuid = null)
        {
            FileName = fileName ?? string.Empty;
            Location = location;
            IsSystem = isSystem;
            VaultGuid = vaultGuid;
            RevisionGuid = revisionGuid;
            FileNameIsRelative = IsPathRelative(FileName);
        }

        public static TemplateInfo LocalFile(string fileName) =>
            new TemplateInfo(fileName, IsPathRelative(fileName) ? TemplateLocation.Project : TemplateLocation.ThisMachine, false);

        public static TemplateInfo SystemFile(string fileName) => new TemplateInfo(fileName, TemplateLocation.ThisMachine, true);

        public static TemplateInfo FromVault(string fileName, string vaultGuid, string revisionGuid) =>
            new TemplateInfo(fileName, TemplateLocation.Vault, false, vaultGuid, revisionGuid);

        public static bool IsPathRelative(string fileName) => !string.IsNullOrEmpty(fileName) && !Path.IsPathRooted(fileName);

        public string FileName { get; }
        public TemplateLocation Location { get; }
        public bool IsSystem { get; }
        public string VaultGuid { get; }
        public string RevisionGuid { get; }
        public bool IsFromVault => !string.IsNullOrEmpty(VaultGuid);
        public bool SupportsRelativePath => !IsSystem && !IsFromVault && FileName.Length > 0;
        public bool FileNameIsRelative { get; set; }
        public string DisplayName => FileName.Length == 0 ? "[No Template]" : Path.GetFileName(FileName);

        public bool Equals(TemplateInfo other) =>
            other != null && string.Equals(FileName, other.FileName, StringComparison.OrdinalIgnoreCase) && string.Equals(VaultGuid, other.VaultGuid);

        public override bool Equals(object obj) => Equals(obj as TemplateInfo);

        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(FileName);

        public override string ToString() => DisplayName;
    }

    public static class TemplateList
    {
        private static readonly string[] TemplateExtensions = { ".xlt", ".xltx", ".xls", ".xlsx" };

        /// <summary>The templates installed with the program (the system templates folder).</summary>
        public static IEnumerable<TemplateInfo> AllAvailable()
        {
            var folder = DXP.GlobalVars.ClientApi?.SpecialFolder_MelnotroSystemTemplates();
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return Enumerable.Empty<TemplateInfo>();
            return Directory.GetFiles(folder)
                .Where(f => TemplateExtensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase))
                .Select(TemplateInfo.SystemFile)
                .ToList();
        }

        /// <summary>
        /// The template the output settings name: one of the available ones when it is among them,
        /// else that file (or vault item); no template when none is set.
        /// </summary>
        public static TemplateInfo GetSelectedTemplate(Melnotro.BOM.Output.Config.IGeneralConfiguration general, IEnumerable<TemplateInfo> available)
        {
            if (string.IsNullOrEmpty(general.TemplateFilename))
                return TemplateInfo.NoTemplate;
            var selected = !string.IsNullOrEmpty(general.TemplateVaultGuid)
                ? TemplateInfo.FromVault(general.TemplateFilename, general.TemplateVaultGuid, general.TemplateRevisionGuid)
                : TemplateInfo.LocalFile(general.TemplateFilename);
            return available.FirstOrDefault(t => t.Equals(selected)) ?? selected;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Output.Config;
using RT_Workspace;

namespace Melnotro.BOM.Output
{
    public static class BomOutputUtils
    {
        /// <summary>
        /// The template file to use: none (empty) when no template is set; a relative name is
        /// taken in the project's folder.
        /// </summary>
        public static string GetTemplateActualFileName(IGeneralConfiguration general, IProject project)
        {
            var template = general.TemplateFilename;
            if (string.IsNullOrWhiteSpace(template) || Path.IsPathRooted(template))
                return template ?? string.Empty;

            var projectFolder = Path.GetDirectoryName(project?.DM_ProjectFullPath() ?? string.Empty);
            return string.IsNullOrEmpty(projectFolder) ? template : Path.Combine(projectFolder, template);
        }

        /// <summary>
        /// A template taken from a vault follows its item: the revision becomes the item's latest
        /// one. Nothing changes for a template file, or when the vault cannot be reached.
        /// </summary>
        public static void UpdateTemplateRevision(IGeneralConfiguration general)
        {
            if (string.IsNullOrEmpty(general.TemplateVaultGuid) || string.IsNullOrEmpty(general.TemplateItemGuid))
                return;

            var vault = EDP.Utils.GetVaultManager()?.GetInstalledVaultByGUID(general.TemplateVaultGuid);
            if (vault == null || !vault.GetEnabled())
                return;

            var items = vault.GetItemsByGUID(general.TemplateItemGuid, new Rt_EDMS.TEDMS_GetOptions(),
                new Rt_EDMS.TEDMS_VaultFlags(Rt_EDMS.TEDMS_VaultFlag.edmsWait), null, null);
            var latest = items?.GetFirstItem()?.GetLatestRevisionGUID();
            if (!string.IsNullOrEmpty(latest))
                general.TemplateRevisionGuid = latest;
        }

        /// <summary>
        /// Takes the view of a BOM set into the output settings: its view mode, sort order, columns
        /// and filters of each view mode, and whether not fitted parts are shown.
        /// </summary>
        public static void ApplyTo(IBomSet bomSet, IBomOutputConfiguration configuration)
        {
            configuration.General.BomSetName = bomSet.Name;
            configuration.General.ViewType = bomSet.ViewMode;
            configuration.General.NotFitted = bomSet.ShowNotFitted;
            configuration.SortOrder.Set(bomSet.SortOrder);
            foreach (var columns in bomSet.Columns)
                configuration.VisibleColumns.Value[columns.Key] = Columns(columns.Value);
            foreach (var filter in bomSet.FilterStrings)
                configuration.Filters.Value[filter.Key] = filter.Value;
        }

        /// <summary>
        /// Whether the output settings show another view than the BOM set gives.
        /// </summary>
        public static bool IsChangedAgainst(IBomSet bomSet, IBomOutputConfiguration configuration)
        {
            if (configuration.General.ViewType != bomSet.ViewMode || configuration.General.NotFitted != bomSet.ShowNotFitted
                || !configuration.SortOrder.SequenceEqual(bomSet.SortOrder))
                return true;

            foreach (var columns in bomSet.Columns)
            {
                var current = configuration.VisibleColumns.HasValue ? configuration.VisibleColumns.Value[columns.Key] : null;
                if (current == null || !current.Select(c => Tuple.Create(c.Name, c.Width)).SequenceEqual(Columns(columns.Value).Select(c => Tuple.Create(c.Name, c.Width))))
                    return true;
            }

            foreach (var filter in bomSet.FilterStrings)
            {
                var current = configuration.Filters.HasValue && configuration.Filters.Value.TryGetValue(filter.Key, out var value) ? value : null;
                if (!string.Equals(current ?? string.Empty, filter.Value ?? string.Empty, StringComparison.Ordinal))
                    return true;
            }

            return false;
        }

        private static IList<GridColumnInfo> Columns(IEnumerable<KeyValuePair<string, int?>> columns)
        {
            return columns.Select(c => new GridColumnInfo(c.Key, c.Value)).ToList();
        }
    }
}

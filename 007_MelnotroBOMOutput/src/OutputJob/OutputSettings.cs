/*
 * Holds the parameter list that configures one BOM output, exposed to the output job host through
 * COM. The constructor captures the host's generator and, when available, its outputer extra info
 * and outputer, then fills Settings through ResetToDefaults. For the violations output the list is
 * simply cleared. Otherwise defaults come from the static BOM configuration, overridden by the
 * predefined output's sort, group and visible orders, and then by an ActiveBOM document's options
 * when that document is the source. ExportToParameters and ImportFromParameters move the list to
 * and from a delimited string.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Contracts;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Factory;
using Melnotro.BOM.Output.Config;
using Melnotro.BOM.Options;
using RT_Outputs;
using RT_Workspace;

namespace Melnotro.BOM.Output.OutputJob
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class OutputSettings
    {
        internal readonly IOutputGenerator OutputGenerator;
        internal readonly IOutputer Outputer;
        internal IParameterList Settings { get; } = new ParameterList();

        public OutputSettings(IOutputGenerator outputGenerator)
        {
            OutputGenerator = outputGenerator;
            // Without the extra-info interface Outputer stays null, and the settings get the
            // defaults with no predefined output.
            if (outputGenerator is IOutputGeneratorWithExtraInfo outputGeneratorWithExtraInfo)
            {
                OutputerExtraInfo = outputGeneratorWithExtraInfo.GetExtraInfo() as IOutputerExtraInfo_Outputer;
                Outputer = OutputerExtraInfo?.GetOutputConfiguration();
            }
            // Runs last because ResetToDefaults builds an OutputConfiguration from this instance,
            // which needs the generator and outputer already assigned.
            ResetToDefaults();
        }

        private IOutputerExtraInfo_Outputer OutputerExtraInfo { get; }

        internal string OutputType => Outputer?.DM_PredefinedOutput().DM_SetName();

        internal TPageOptionsRecord? PageOptions => OutputerExtraInfo?.GetPageOptions();

        public void ResetToDefaults()
        {
            // The violations output keeps no settings, so the list is emptied and left that way.
            if (string.Equals(OutputType, "BOM_Violations", System.StringComparison.OrdinalIgnoreCase))
            {
                Settings.Clear();
                return;
            }

            var staticConfiguration = BomOutputConfiguration.Defaults;

            // Document is non-null only for document sources, so project sources never pick up
            // ActiveBOM options.
            var config = new OutputConfiguration(this);
            var document = config.Document;

            var sortOrder = Outputer?.DM_PredefinedOutput().DM_SortOrder();
            // An empty or missing order leaves the static default in place.
            if (!string.IsNullOrEmpty(sortOrder))
                staticConfiguration.SortOrder.Set(sortOrder);

            var groupOrder = Outputer?.DM_PredefinedOutput().DM_GroupOrder();
            if (!string.IsNullOrEmpty(groupOrder))
                staticConfiguration.GroupOrder.Set(groupOrder);

            var visibleOrder = Outputer?.DM_PredefinedOutput().DM_VisibleOrder();
            if (!string.IsNullOrEmpty(visibleOrder))
                staticConfiguration.VisibleOrder.Set(visibleOrder);

            // ActiveBOM options are applied after the predefined orders, so they take precedence
            // for the sort and visible orders.
            if (string.Equals(document?.DM_DocumentKind(), "BOM", System.StringComparison.OrdinalIgnoreCase))
            {
                ApplySettingsFromActiveBomDocument(document, staticConfiguration);
            }
            // The finished configuration is written into Settings as parameters.
            staticConfiguration.AsExportable<IParameterList>().ExportTo(Settings);
        }

        /// <summary>
        /// Exports the settings as parameter string using the specified parameter divider.
        /// </summary>
        public void ExportToParameters(out string parameters, char paramDivider)
        {
            parameters = Settings.AsString(paramDivider);
        }

        /// <summary>
        /// Sets the settings from the specified parameter string and parameter divider.
        /// </summary>
        public void ImportFromParameters(string parameters, char paramDivider)
        {
            Settings.SetParameters(parameters, paramDivider);
        }

        #region Implementation
        private static void ApplySettingsFromActiveBomDocument(IDocument document, IBomOutputConfiguration configuration)
        {
            var manager = BomManagerFactory.Instance.GetManagerForDocument(document);
            // A BOM document whose manager is not an ActiveBOM manager leaves the configuration as
            // already built.
            if (!manager.IsActiveBom())
                return;

            ApplySettingsFromActiveBom(manager.AsActiveBom(), configuration);
        }

        private static void ApplySettingsFromActiveBom(IActiveBomManager manager, IBomOutputConfiguration configuration)
        {
            configuration.SortOrder.AsCopyable().Assign(manager.Options.SortOrder);
            // Grouping is cleared rather than copied from the ActiveBOM options.
            configuration.GroupOrder.Set((IEnumerable<string>)null);
            configuration.VisibleOrder.AsCopyable().Assign(manager.Options.VisibleOrder);
            configuration.VisibleColumns.Value.AsCopyable().Assign(manager.Options.VisibleColumns);
            configuration.Filters.Value.AsCopyable().Assign(manager.Options.Filters);
            configuration.Filter = manager.Options.Filter;
            // Vault data is switched on for every ActiveBOM source.
            configuration.General.IncludeVaultData = true;
            configuration.General.SupplierProdQty = manager.Options.ProductionQuantity;
            configuration.General.SupplierCurrency = manager.Options.Currency;
            configuration.General.SolutionsPerItem = manager.Options.SolutionsPerItem;
            configuration.General.SuppliersPerSolution = manager.Options.SuppliersPerSolution;
        }
        #endregion
    }
}

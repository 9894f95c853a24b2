/*
 * Generates BOM output files from a project or a single document through an exporter looked up by
 * the batch-mode name. The constructor updates the template revision, builds a BOM manager,
 * rebuilds the filter from its stored V1 string and, unless settings already exist, imports
 * general options from the active BOM document. Every export path goes through GetBomManager,
 * which rebuilds the manager when the configured PCB document differs and then pushes the
 * configuration onto the manager's options. GenerateOutput then refreshes the BOM, sends grouped
 * issues to the Messages panel, fills template parameters (project, document, totals, release
 * data) and hands everything to the export manager. The configuration dialog edits the same
 * Configuration object and, when accepted, rewrites the V1 filter string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Diagnostics;
using Melnotro.BOM.Output.Config;
using Melnotro.BOM.Export;
using RT_Workspace;
using Melnotro.BOM.Output.OutputJob;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Filtering;
using Melnotro.BOM.Options;
using Melnotro.BOM.Report;
using Melnotro.BOM.Schema;
using Melnotro.BOM.Validation;


namespace Melnotro.BOM.Output
{
    /// <summary>
    /// Reads Document, Project, PcbDocument, ProjectVariant, DataSource, BomManager and
    /// ActiveBomManager from the base generator, and replaces BomManager itself whenever a new
    /// manager is needed.
    /// </summary>
    internal sealed class BomOutputGenerator : BaseOutputGenerator, IBomOutputGenerator
    {
        /// <summary>
        /// The exporter registry is fetched from the factory on every access rather than held by
        /// the generator.
        /// </summary>
        private static IBomExportManager ExportManager => BomExportFactory.ExportManager;

        /// <summary>
        /// Looks up the client's window kind by name and returns its readable description; an empty
        /// kind, a missing client or an unknown kind all give "Document".
        /// </summary>
        private static string GetDescriptionForDocumentKind(string documentKind)
        {
            var windowKind = !string.IsNullOrEmpty(documentKind) ? DXP.GlobalVars.Client?.GetWindowKindByName(documentKind) : null;
            if (windowKind == null)
                return "Document";
            return windowKind.GetWindowKindDescription();
        }

        /// <summary>
        /// Uses the loaded document's file name, or the configured document path when no document
        /// is loaded.
        /// </summary>
        private string DocumentFileName => Document?.DM_FileName() ?? OutputConfiguration.DocumentPath;

        /// <summary>
        /// Output names, the extension and the export itself all resolve the exporter through this
        /// one name, so they stay consistent with each other.
        /// </summary>
        private string ExporterName => Configuration.General.BatchMode.ToExporterName();

        public BomOutputGenerator(OutputConfiguration outputConfiguration, IBomOutputConfiguration configuration) : base(outputConfiguration)
        {
            // Configuration must be assigned before CreateBomManager, which reads its PCB document
            // file name.
            Configuration = configuration;

            BomOutputUtils.UpdateTemplateRevision(Configuration.General);

            BomManager = CreateBomManager();

            // Converting the V1 filter reads parameter definitions from BomManager's schema, so it
            // must run after the manager is created.
            GetConfigurationFilterV1();

            // Runs last because it reads options from the freshly created manager and may
            // overwrite the filter settings restored just above.
            ImportGeneralParameters();
        }

        #region IBomOutputGenerator implementation

        /// <summary>
        /// Built from the inside out: the source part first, then an optional variant prefix, then
        /// the output name. Example: OutputName "BOM", variant "Lite", project "Board.PrjPcb" with
        /// PCB data included gives "BOM for Variant [Lite] of Project [Board.PrjPcb] (PCB Document
        /// : Board.PcbDoc)".
        /// </summary>
        public string ReportTitle
        {
            get
            {
                string title;
                if (DataSource == BomDataSource.Project)
                {
                    // Shows "No PCB Document Selected" both when no PCB document exists and when
                    // PCB data is switched off.
                    string placeDesc = Configuration.General.IncludePcbData && PcbDocument != null ? ("PCB Document : " + PcbDocument.DM_FileName()) : ("No PCB Document Selected");
                    title = "Project [" + Project.DM_ProjectFileName() + "] (" + placeDesc + ")";
                }
                else
                {
                    title = GetDescriptionForDocumentKind(Document?.DM_DocumentKind()) + " [" + DocumentFileName + "]";
                }
                // In Simple view mode the variant prefix is left out even when a variant is set.
                if ((ProjectVariant != null) && (Configuration.General.ViewType != ActiveBomViewMode.Simple))
                    title = "Variant [" + ProjectVariant.DM_Description() + "] of " + title;
                title = OutputConfiguration.OutputName + " for " + title;
                return title;
            }
        }

        /// <summary>
        /// Assigned once in the constructor; the dialog, the import and the filter conversions all
        /// change this same object's members.
        /// </summary>
        public Melnotro.BOM.Output.Config.IBomOutputConfiguration Configuration { get; }

        public override IBomManager GetBomManager()
        {
            // A change of PCB document in the configuration forces a new manager before options
            // are applied; the manager is not refreshed here, so callers run UpdateBomIfRequired
            // afterwards.
            RecreateBomManagerIfNeeded();

            // Explicitly apply configuration on BOM.
            // This is needed because if generator apply parameters from output configuration only on import,
            // outputs created from editing configuration dialog for exist output configuration will be not affected by new configuration.
            ApplyConfiguration();

            return BomManager;
        }

        public override System.Collections.Generic.IEnumerable<string> GetOutputFileNames()
        {
            // The exporter builds its names from this configuration, which carries the target base
            // name followed by a dot and the resolved template path.
            var exportConfiguration = ExportManager.CreateExportConfiguration(OutputConfiguration.TargetFileNameWithoutExtension + ".");

            exportConfiguration.TemplateFilePath = this.GetTemplateFileName();

            // Gives an empty sequence when no exporter is registered under the current batch-mode
            // name.
            return ExportManager.GetExporterByName(ExporterName)?.GetOutputFileNames(exportConfiguration) ?? Enumerable.Empty<string>();
        }

        public override string GetOutputFileExtension()
        {
            var exportConfiguration = ExportManager.CreateExportConfiguration();

            exportConfiguration.TemplateFilePath = GetTemplateFileName();

            // Returns null when no exporter matches; string concatenation in GenerateOutput then
            // leaves the default file name without an extension.
            return ExportManager.GetExporterByName(ExporterName)?.GetOutputFileExtension(exportConfiguration);
        }

        public override string[] GenerateOutput(string targetFolder, string targetFileName,
            bool notifyGenerationFinished, bool notifyIssues, bool overwriteTemplatePrintSettings)
        {
            // Empty arguments fall back to the configured folder and name.
            if (string.IsNullOrEmpty(targetFolder))
            {
                targetFolder = OutputConfiguration.TargetFolder;
            }
            if (string.IsNullOrEmpty(targetFileName))
            {
                targetFileName = OutputConfiguration.TargetFileNameWithoutExtension + GetOutputFileExtension();

                // Only the default name is joined with the folder; a caller-supplied file name is
                // used unchanged. Example: folder "C:\Out" and default name "Bom" plus ".xlsx"
                // give "C:\Out\Bom.xlsx".
                if (!Path.IsPathRooted(targetFileName))
                {
                    targetFileName = Path.Combine(targetFolder, targetFileName);
                }
            }

            // GetBomManager applies the configuration first, so the refresh below sees the new
            // options.
            var bomManager = GetBomManager();

            UpdateBomIfRequired(bomManager);

            // Issues are written to Messages only when the caller asks, the manager has issues and
            // the configuration enables BOM violation reporting.
            if (notifyIssues && bomManager.IssuesAvailable() && Configuration.General.ReportBOMViolationsInMessages)
            {
                ReportBOMIssuesInMessages(bomManager);
            }

            var exportConfiguration = ExportManager.CreateExportConfiguration(targetFileName);
            exportConfiguration.TemplateFilePath = GetTemplateFileName();

            // Parameters are filled after the manager refresh, so totals read from the schema are
            // current.
            SetExportParameters(exportConfiguration.Parameters);

            exportConfiguration.PageOptions.SetPageOptions(OutputConfiguration.PageOptions);

            // The print-settings flag is only ever switched on here; otherwise it keeps the value
            // the export configuration was created with.
            if (overwriteTemplatePrintSettings)
            {
                exportConfiguration.ApplyPageOptionsForTemplatedOutput = true;
            }

            string[] results;
            try
            {
                // Progress reported by the exporter goes to the client's percentage display
                // through ExportProgress.
                results = ExportManager.Export(ExporterName, bomManager, exportConfiguration,
                    new ExportProgress());

                // Notifying, adding the files to the project and opening them all happen only when
                // the caller asks for completion notification.
                if (notifyGenerationFinished)
                {
                    foreach (var result in results)
                    {
                        OutputConfiguration.NotifyFileGenerated(result);
                    }
                    if (OutputConfiguration.AddToProject)
                    {
                        foreach (var result in results)
                        {
                            Project.DM_AddGeneratedDocument(result);
                        }
                    }
                    if (OutputConfiguration.OpenOutputs)
                    {
                        // Only the first result is opened, with the shell's default handler for
                        // that file type.
                        Process.Start(results[0]);
                    }
                }
            }
            catch (ExcelNotFoundException error)
            {
                // An ExcelNotFoundException is logged in Messages and then rethrown; other
                // exceptions propagate without a message.
                ReportErrorInMessages("BOM Export (" + ExporterName + ")", error);
                throw;
            }


            return results;
        }

        public bool ShowConfigurationDialog(out bool isNeedUpdateActiveBomView, out string bomDocumentFileName)
        {
            this.UpdateBomIfRequired(GetBomManager()); // for immediate add/remove supplier columns in config dialog
            
            // The dialog reports separately whether the BOM document itself changed.
            bool result = BomReportService.Show(this, out bool isBomDocumentChanged);
            
            // The active BOM view needs a refresh only when the manager is an active BOM and the
            // dialog changed the BOM document; the non-short-circuit & evaluates both sides.
            isNeedUpdateActiveBomView = BomManager.IsActiveBom() & isBomDocumentChanged;
            bomDocumentFileName = BomManager.DocumentFileName;

            // V1 filter update
            if (result)
            {
                // Only an accepted dialog rewrites FilterV1, so cancelling keeps the stored string
                // as it was.
                SetConfigurationFilterV1();
            }

            return result;
        }

        // IOutputGenerator.ShowConfigurationDialog
        public override bool ShowConfigurationDialog()
        {
            // Both out values are discarded; the override reports only whether the dialog was
            // accepted.
            return ShowConfigurationDialog(out bool _, out string bomDocumentFileName);
        }

        /// <summary>
        /// Copies view, set, sort, group, visible-column and filter settings from the BOM managers
        /// into Configuration, the reverse direction of ApplyConfiguration.
        /// </summary>
        public void ImportConfigurationFromBomDocument()
        {
            // Runs before any value is copied, so the copies below see whatever state it restores.
            RestoreBomOptionsState(BomManager);

            Configuration.General.ViewType = ActiveBomManager.Options.ViewMode;
            Configuration.General.BomSetName = ActiveBomManager.Options.ActiveBomSet?.Name;

            // Automatic sorting is stored as an empty sort order; ApplyConfiguration turns
            // AutoSort back on exactly when SortOrder is empty, so the two directions round-trip.
            if (BomManager.Options.AutoSort)
                Configuration.SortOrder.Set("");
            else
                Configuration.SortOrder.AsCopyable().Assign(BomManager.Options.SortOrder);

            Configuration.GroupOrder.AsCopyable().Assign(BomManager.Options.GroupOrder);
            Configuration.VisibleOrder.AsCopyable().Assign(BomManager.Options.VisibleOrder);

            Configuration.VisibleColumns.Value.AsCopyable().Assign(ActiveBomManager.Options.VisibleColumns);
            Configuration.Filter = BomManager.Options.Filter;
            Configuration.Filters.Value.AsCopyable().Assign(ActiveBomManager.Options.Filters);
        }

        private void RecreateBomManager()
        {
            BomManager = CreateBomManager();
        }

        protected override IBomManager CreateBomManager()
        {
            // Passes the PCB document found for the configured file name to the base overload that
            // builds the manager.
            return CreateBomManager(GetPcbDocumentFirstOrDefault(Configuration.PcbDocumentFileName));
        }

        private void RecreateBomManagerIfNeeded()
        {
            // Rebuilds only when a PCB name is configured and differs from the manager's, ignoring
            // case; for example "Board.PcbDoc" and "board.pcbdoc" keep the current manager, and an
            // empty configured name never triggers a rebuild.
            if (!string.IsNullOrEmpty(Configuration.PcbDocumentFileName) && !string.Equals(BomManager.PcbDocumentFileName, Configuration.PcbDocumentFileName, StringComparison.OrdinalIgnoreCase))
            {
                RecreateBomManager();
            }
        }

        #endregion

        #region Private members

        #region BomManager

        /// <summary>
        /// Update BomManager if BomManager.UpdateRequired is true
        /// or if settings are not forced to update and BomManager.Options.IncludeVaultParameters is true.
        /// </summary>
        /// <param name="manager">bom manager</param>
        private void UpdateBomIfRequired(IBomManager manager)
        {
            // When settings are not forced and vault parameters are on, the manager is updated on
            // every call even if UpdateRequired is false, and the vault refresh is requested as
            // the second Update argument.
            bool includeVaultUpdate = !OutputConfiguration.ForceUpdateSettings && manager.Options.IncludeVaultParameters;

            if (manager.UpdateRequired || includeVaultUpdate)
            {
                // The status bar is reset in finally, so a failing update still clears the
                // message.
                DXP.Utils.StatusBarSetState(-10, "Preparing Bill of Materials...");
                try
                {
                    manager.Update(false, includeVaultUpdate);
                }
                finally
                {
                    DXP.Utils.StatusBarSetState(-11, "");
                }
            }
        }

        #endregion

        #region ConfigurationFilter

        /// <summary>
        /// Rebuilds Filter from the stored V1 string. It skips empty strings, and strings that
        /// equal the current Filter converted to V1 ignoring case, so an unchanged filter is not
        /// parsed again.
        /// </summary>
        private void GetConfigurationFilterV1()
        {
            if (string.IsNullOrEmpty(Configuration.FilterV1))
                return;

            if (string.Equals(ConvertConfigurationFilterToV1(), Configuration.FilterV1, StringComparison.OrdinalIgnoreCase))
                return;

            Configuration.Filter = ConvertFilter.FromFilterStringV1(Configuration.FilterV1, GetPropertyIdNameCollection());
            // The current view's entry in the per-view filters is replaced only when parsing
            // produced a non-empty filter.
            if (!string.IsNullOrEmpty(Configuration.Filter))
            {
                Configuration.Filters.Value[Configuration.General.ViewType] = Configuration.Filter;
            }
        }

        private void SetConfigurationFilterV1()
        {
            // An empty Filter is stored as an empty V1 string without calling the converter.
            Configuration.FilterV1 = string.IsNullOrEmpty(Configuration.Filter) ? "" : ConvertConfigurationFilterToV1();
        }

        private string ConvertConfigurationFilterToV1()
        {
            try
            {
                // Any conversion exception yields "", which never equals a non-empty FilterV1, so
                // GetConfigurationFilterV1 then reparses the stored string.
                return ConvertFilter.ToFilterStringV1(Configuration.Filter, GetPropertyIdNameCollection());
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Pairs each non-system parameter's display name (its column alias when the active BOM
        /// defines one, else its own name) with the real parameter name, for the V1 filter
        /// converters. Pairs whose key already equals the parameter name are dropped, so only
        /// renamed or re-identified parameters remain; with no active BOM no aliases apply.
        /// </summary>
        private List<KeyValuePair<string, string>> GetPropertyIdNameCollection()
        {
            var aliases = (ActiveBomManager != null)
                ? ActiveBomManager.Options.ColumnsAliases.ToDictionary(ca => ca.Item1, ca => ca.Item2, StringComparer.OrdinalIgnoreCase)
                : new Dictionary<string, string>();

            var pns = BomManager.Schema.ParameterDefinitions.Where(pd => !pd.IsSystem).Select(pd => new KeyValuePair
            <string, IBomParameterDefinition>(
                      (aliases.TryGetValue(pd.Name, out string localName) ? localName : pd.Name), pd)).ToList();

            // The full set of display names, compared ignoring case, is what
            // SerializeNameToUniqueId receives for each key.
            var uniqueIds = new HashSet<string>(pns.Select(pn => pn.Key), StringComparer.OrdinalIgnoreCase);
            var mapping = pns.Select(pn => new KeyValuePair<string, string>(uniqueIds.SerializeNameToUniqueId(pn.Key), pn.Value.Name)).Where(item => item.Key != item.Value).ToList();

            return mapping;
        }

        #endregion

        #region ImportConfiguration

        private void ImportGeneralParameters()
        {
            // An output that already stores a "General" section keeps its settings unless settings
            // are forced to update.
            if (OutputConfiguration.Parameters.Contains("General") && !OutputConfiguration.ForceUpdateSettings)
                return;

            if (BomManager.IsActiveBom())
            {
                Configuration.General.SupplierCurrency = BomManager.Options.Currency;
                Configuration.General.ViewType = ActiveBomManager.Options.ViewMode;
                Configuration.General.SupplierProdQty = BomManager.Options.ProductionQuantity;
                Configuration.General.SupplierAutoQty = BomManager.Options.AutoSupplierQuantity;
                Configuration.General.SolutionsPerItem = BomManager.AsActiveBom().Options.SolutionsPerItem;
                Configuration.General.SuppliersPerSolution = BomManager.AsActiveBom().Options.SuppliersPerSolution;
                Configuration.General.NotFitted = BomManager.Options.IncludeNotFitted;
                Configuration.General.IncludePcbData = BomManager.Options.IncludePcbParameters;
                Configuration.General.Database = BomManager.Options.IncludeDbParameters;
                Configuration.General.DatabasePriority = BomManager.Options.IncludeDbParametersInVariations;
                Configuration.General.IncludeVaultData = BomManager.Options.IncludeVaultParameters;
                Configuration.General.IncludeCloudData = BomManager.Options.IncludeCloudParameters;
                Configuration.General.IncludeDocumentData = BomManager.Options.IncludeDocumentParameters;
                Configuration.General.UseDirectApi = BomManager.Options.UseDirectApi;
                // Copies view, sort, group, visible-column and filter settings after the general
                // options above.
                ImportConfigurationFromBomDocument();
                // With forced settings the manager's own option is taken; otherwise alternatives
                // are switched on exactly when some schema component has a parent.
                Configuration.General.IncludeAlternatives = OutputConfiguration.ForceUpdateSettings ? BomManager.Options.IncludeAlternatives : BomManager.Schema.Components.Any(c => c.Parent != null); // WS-3317
            }
            else
            {
                // For a non-active BOM the other general settings stay as they are and only vault
                // data is switched on.
                Configuration.General.IncludeVaultData = true;
            }
        }

        /// <summary>
        /// Pushes Configuration onto the manager's options; GetBomManager calls it every time, so
        /// configuration edits reach both existing and recreated managers.
        /// </summary>
        private void ApplyConfiguration()
        {
            BomManager.Options.IncludeNotFitted = Configuration.General.NotFitted;
            BomManager.Options.IncludeDbParameters = Configuration.General.Database;
            BomManager.Options.IncludeDbParametersInVariations = Configuration.General.DatabasePriority;
            BomManager.Options.IncludePcbParameters = Configuration.General.IncludePcbData;
            BomManager.Options.IncludeVaultParameters = Configuration.General.IncludeVaultData;
            BomManager.Options.IncludeCloudParameters = Configuration.General.IncludeCloudData;
            BomManager.Options.IncludeDocumentParameters = Configuration.General.IncludeDocumentData;
            BomManager.Options.IncludeAlternatives = Configuration.General.IncludeAlternatives;
            BomManager.Options.ProductionQuantity = Configuration.General.SupplierProdQty;
            BomManager.Options.AutoSupplierQuantity = Configuration.General.SupplierAutoQty;
            BomManager.Options.Currency = Configuration.General.SupplierCurrency;
            BomManager.Options.UseDirectApi = Configuration.General.UseDirectApi;

            // group
            BomManager.Options.GroupOrder.AsCopyable().Assign(Configuration.GroupOrder);

            // sort
            BomManager.Options.AutoSort = Configuration.SortOrder.Any() ? false : true;
            // AutoSort set just above is on exactly when SortOrder is empty; the possibly empty
            // order is still copied.
            BomManager.Options.SortOrder.AsCopyable().Assign(Configuration.SortOrder);

            // visible
            BomManager.Options.VisibleOrder.AsCopyable().Assign(Configuration.VisibleOrder);

            // filter
            BomManager.Options.Filter = Configuration.Filter;

            // Column visibility, per-view filters and solution counts exist only on the active BOM
            // manager.
            if (ActiveBomManager != null)
            {
                // Without stored per-view columns, the current view's columns are derived from
                // VisibleOrder and the whole per-view set is then copied back into Configuration.
                if (Configuration.VisibleColumns.HasValue)
                    ActiveBomManager.Options.VisibleColumns.AsCopyable().Assign(Configuration.VisibleColumns.Value);
                else
                {
                    ActiveBomManager.Options.VisibleColumns[Configuration.General.ViewType] = Configuration.VisibleOrder.ToColumns();
                    Configuration.VisibleColumns.Value.AsCopyable().Assign(ActiveBomManager.Options.VisibleColumns);
                }
                // Every view mode's filter is overwritten from Configuration.Filters, not just the
                // current view's.
                foreach (ActiveBomViewMode item in Enum.GetValues(typeof(ActiveBomViewMode)))
                    ActiveBomManager.Options.Filters[item] = Configuration.Filters.Value[item];

                // activebom specific
                ActiveBomManager.Options.ViewMode = Configuration.General.ViewType;
                ActiveBomManager.Options.SolutionsPerItem = Configuration.General.SolutionsPerItem;
                ActiveBomManager.Options.SuppliersPerSolution = Configuration.General.SuppliersPerSolution;
            }
            else
            {
                // PCB (non ABOM) BOM options
                BomManager.Options.AutoGroup = false;
                // A non-active BOM gets fixed grouping: automatic grouping is off and group
                // parameters come from GroupOrder.
                BomManager.Options.GroupParameters.AsCopyable().Assign(Configuration.GroupOrder.ToGroupParameters());
            }
        }

        #endregion

        /// <summary>
        /// The template path is resolved from the general settings together with the project.
        /// </summary>
        private string GetTemplateFileName() => BomOutputUtils.GetTemplateActualFileName(Configuration.General, Project);

        /// <summary>
        /// Writes one Messages entry per distinct level and description, with the affected
        /// designators as cross-probe sub-items; nothing is written when no messages manager is
        /// available.
        /// </summary>
        private void ReportBOMIssuesInMessages(IBomManager manager)
        {
            var messagesManager = DXP.GlobalVars.DXPWorkSpace?.DM_MessagesManager();
            if (messagesManager == null) // T13843
                return;

            var issues = manager.GetIssues();

            // Info and Debug issues are dropped; the rest are grouped by level and description and
            // ordered by level, then by description.
            var problems = from x in issues.All
                           where x.Level != IssueLevel.Info && x.Level != IssueLevel.Debug
                           group x by new { x.Level, x.Description } into levelGroup
                           orderby levelGroup.Key.Level, levelGroup.Key.Description
                           select levelGroup;

            foreach (var problemGroup in problems)
            {
                string issueLevelOnError = "";
                int messageClass = 0;
                // Only Warning, Error and FatalError produce a message, each with its own label
                // and message class; any other level is skipped.
                switch (problemGroup.Key.Level)
                {
                    case IssueLevel.Warning:
                        issueLevelOnError = "[Warning]";
                        messageClass = 72;
                        break;
                    case IssueLevel.Error:
                        issueLevelOnError = "[Error]";
                        messageClass = 73;
                        break;
                    case IssueLevel.FatalError:
                        issueLevelOnError = "[Fatal Error]";
                        messageClass = 74;
                        break;
                    default:
                        continue;
                }

                string description = problemGroup.Key.Description;
                string source = "BOM";

                string fileName = Path.GetFileName(manager.DocumentFileName);
                RT_ClientServerInterface.IDXPMessageItemDetails details = messagesManager.CreateMesssageItemDetails();
                RT_ClientServerInterface.IDXPMessageSubItem rootItem = details.GetRootItem();
                rootItem.AddSubItem(problemGroup.Key.Description, 4, string.Empty, string.Empty);
                // Designators come from every component of the grouped issues, flattened, with
                // blanks removed, duplicates merged and natural ordering, e.g. R2 before R10.
                var targetDesignators = problemGroup.SelectMany(x => x.Component.AsFlatten()).Select(x => x.Parameters.StrValue[@"Designator"]).Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().OrderBy(x => x, NaturalStringComparer.Default);
                // The first child of the root is the description sub-item added just above; each
                // designator hangs beneath it.
                RT_ClientServerInterface.IDXPMessageSubItem targetDesignatorItem = rootItem.GetItem(0);
                var paramsList = new ParameterList() { ["Filename"] = manager.DocumentFileName };

                foreach (string designator in targetDesignators)
                {
                    // The same ParameterList is reused, so each sub-item carries only its own
                    // designator in "Designators".
                    paramsList["Designators"] = designator;
                    targetDesignatorItem.AddSubItem(designator, 20, "ActiveBOM:CrossProbeWithDesignators", paramsList.AsString());
                }

                // The top-level message carries all designators joined by commas, e.g.
                // "C1,R2,R10"; the query is enumerated again here.
                paramsList["Designators"] = string.Join(@",", targetDesignators);
                messagesManager.AddMessage2(issueLevelOnError,
                    description,
                    source,
                    fileName,
                    "ActiveBOM:CrossProbeWithDesignators",
                    paramsList.AsString(), 
                    messageClass,
                    false,
                    string.Empty,
                    string.Empty,
                    details);
            }
        }

        private void ReportErrorInMessages(string source, Exception error)
        {
            var messagesManager = DXP.GlobalVars.DXPWorkSpace?.DM_MessagesManager();
            if (messagesManager == null) // T13843
                return;

            // Logs only the exception message under the "[Error]" label, with no document or
            // cross-probe data.
            messagesManager.AddMessage("[Error]", error.Message, source, null, null, null, 73, false, null, null);
        }

        /// <summary>
        /// Fills template parameters: fixed report fields first, then totals, then document,
        /// project and flattened-document parameters depending on the data source, and finally
        /// release data when a vault configuration exists.
        /// </summary>
        private void SetExportParameters(IParameterList exportParams)
        {
            void AddParameters(IEnumerable<IParameter> parameters)
            {
                foreach (var p in parameters)
                {
                    // Parameters with an empty name are skipped.
                    if (!string.IsNullOrEmpty(p.DM_Name()))
                    {
                        exportParams.Add(p.DM_Name(), p.DM_Value());
                    }
                }
            }

            void AddProjectParameters()
            {
                // Variant parameters are added before the project's own parameters.
                var projectVariant = Project.DM_CurrentProjectVariant();
                if (projectVariant != null)
                {
                    AddParameters(projectVariant.Parameters());
                }
                AddParameters(Project.Parameters());
            }

            void AddTotalsFields()
            {
                // Each call maps a template field to a totals parameter, e.g. field
                // "TotalActualPrice" from total "ActualPriceTotal"; totals absent from the schema
                // leave the field unset.
                AddTotalsField("TotalQuantity", "TotalQuantity");
                AddTotalsField("TotalActualPrice", "ActualPriceTotal");
                AddTotalsField("TotalTargetPrice", "TargetPriceTotal");
                AddTotalsField("VersionControl_RevNumber", "VersionControl_RevNumber");
                AddTotalsField("VersionControl_ProjFolderRevNumber", "VersionControl_ProjFolderRevNumber");
            }

            void AddTotalsField(string fieldName, string paramName)
            {
                if (BomManager.Schema.Totals.TryGet(paramName, out string totalStrValue))
                {
                    exportParams.Set(fieldName, totalStrValue);
                }
            }

            exportParams.Set("Currency", BomManager.Options.Currency);
            exportParams.Set("ProductionQuantity", BomManager.Options.ProductionQuantity);
            exportParams.Set("ProjectFileName", Project.DM_ProjectFileName());
            exportParams.Set("ProjectFullPath", Project.DM_ProjectFullPath());
            exportParams.Set("Title", ReportTitle);
            // The time is read once, so the date, time and combined values agree.
            var currentDateTime = DateTime.Now;
            exportParams.Set("ReportTime", currentDateTime.ToShortTimeString());
            exportParams.Set("ReportDate", currentDateTime.ToShortDateString());
            exportParams.Set("ReportDateTime", currentDateTime.ToShortDateString() + " " + currentDateTime.ToShortTimeString());
            exportParams.Set("OutputName", OutputConfiguration.OutputName);
            exportParams.Set("OutputType", OutputConfiguration.OutputType);
            exportParams.Set("GeneratorName", OutputConfiguration.GeneratorName);
            exportParams.Set("GeneratorDescription", OutputConfiguration.GeneratorDescription);
            // Gives "None" when there is no variant or its description is empty.
            exportParams.Set("VariantName", (ProjectVariant?.DM_Description()).OrIf(string.IsNullOrEmpty, "None"));
            AddTotalsFields();

            if (DataSource == BomDataSource.Document)
            {
                exportParams.Set("DataSourceFileName", DocumentFileName);
                // With no loaded document only DataSourceFileName is set; project parameters,
                // DataSourceFullPath and release parameters are all skipped by this return.
                if (Document == null)
                    return;

                AddParameters(Document.Parameters());
                AddProjectParameters();
                if (Document.DM_DocumentKind() == "BOM" && Project.DM_DocumentFlattened() != null)
                {
                    // BOM doc parameters are moved to Project->DM_DocumentFlattened by Bom Manager in case of Project as data source
                    AddParameters(Project.DM_DocumentFlattened().Parameters());
                }
                exportParams.Set("DataSourceFullPath", Document.DM_FullPath());
            }
            else
            {
                AddProjectParameters();
                // add parameters from Flat or Physical documents.
                var flatDoc = Project.DM_TopLevelLogicalDocument();
                if (flatDoc != null)
                {
                    AddParameters(flatDoc.Parameters());
                }
                var flattenDoc = Project.DM_DocumentFlattened();
                if (flattenDoc != null)
                {
                    AddParameters(flattenDoc.Parameters());
                }
                exportParams.Set("DataSourceFileName", Project.DM_ProjectFileName());
                exportParams.Set("DataSourceFullPath", Project.DM_ProjectFullPath());
                // PCB paths are set only when a PCB document exists.
                if (PcbDocument != null)
                {
                    exportParams.Set("PCBDataSourceFileName", PcbDocument.DM_FileName());
                    exportParams.Set("PCBDataSourceFullPath", PcbDocument.DM_FullPath());
                }
            }

            var config = GetConfiguration();
            if (config != null)
            {
                // Release parameters are added only when the project's default configuration is a
                // vault configuration; the async work is waited for while messages keep being
                // processed.
                this.WaitAndProcessMessages(AddReleaseParametersAsync(exportParams));
            }
        }

        /// <summary>
        /// Sets the configuration name, then evaluates each listed special string against the
        /// release item and revision, storing each result under that special string's own text.
        /// </summary>
        private async Task AddReleaseParametersAsync(IParameterList exportParams)
        {
            exportParams.Set("PCBConfigurationName", GetConfigurationName());
            var item = GetReleaseItem();
            // ConfigureAwait(true) resumes on the captured context, so the parameter writes after
            // the await run there.
            var revision = await GetReleaseRevisionAsync().ConfigureAwait(true);
            exportParams.Set(Rt_EDMS.Consts.cEDM_SpecialStrings[Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_REVISION_RELEASED_FILENAME], DXP.Edms.EvaluateEDM_SpecialString(item, revision, Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_REVISION_RELEASED_FILENAME));
            exportParams.Set(Rt_EDMS.Consts.cEDM_SpecialStrings[Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_BOM_REVISION_NUMBER], DXP.Edms.EvaluateEDM_SpecialString(item, revision, Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_BOM_REVISION_NUMBER));
            exportParams.Set(Rt_EDMS.Consts.cEDM_SpecialStrings[Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_BOM_FOLDER_REVISION_NUMBER], DXP.Edms.EvaluateEDM_SpecialString(item, revision, Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_BOM_FOLDER_REVISION_NUMBER));
            exportParams.Set(Rt_EDMS.Consts.cEDM_SpecialStrings[Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_DATE_TIME_LAST_REVISED], DXP.Edms.EvaluateEDM_SpecialString(item, revision, Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_DATE_TIME_LAST_REVISED));
            exportParams.Set(Rt_EDMS.Consts.cEDM_SpecialStrings[Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_DATE_TIME_RELEASED], DXP.Edms.EvaluateEDM_SpecialString(item, revision, Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_DATE_TIME_RELEASED));
            exportParams.Set(Rt_EDMS.Consts.cEDM_SpecialStrings[Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_BOM_REVISION_NUMBER_DATE_REVISED], DXP.Edms.EvaluateEDM_SpecialString(item, revision, Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_BOM_REVISION_NUMBER_DATE_REVISED));
            exportParams.Set(Rt_EDMS.Consts.cEDM_SpecialStrings[Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_BOM_FOLDER_REVISION_NUMBER_DATE_REVISED], DXP.Edms.EvaluateEDM_SpecialString(item, revision, Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_RELEASE_BOM_FOLDER_REVISION_NUMBER_DATE_REVISED));
            exportParams.Set(Rt_EDMS.Consts.cEDM_SpecialStrings[Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_REVISION_RELEASED_REMOVABLE_DRIVES], DXP.Edms.EvaluateEDM_SpecialString(item, revision, Rt_EDMS.TEDM_SpecialString.DESIGN_PCB_CONFIG_REVISION_RELEASED_REMOVABLE_DRIVES));
        }

        /// <summary>
        /// Null when the project has no default configuration or it is not a vault configuration.
        /// </summary>
        private IVaultConfiguration GetConfiguration() => Project.DM_GetDefaultConfiguration() as IVaultConfiguration;

        private string GetConfigurationName() => GetConfiguration()?.DM_Name() ?? "";

        private Rt_EDMS.IULB_Item GetReleaseItem() => GetConfiguration()?.DM_ReleaseItem();

        /// <summary>
        /// Prefers the configuration's current revision, then the latest revision of its release
        /// item fetched from the project vault by GUID; it returns null when there is no
        /// configuration, release item or vault, or when the lookup throws.
        /// </summary>
        private async Task<Rt_EDMS.IULB_ItemRevision> GetReleaseRevisionAsync()
        {
            var configuration = GetConfiguration();
            Rt_EDMS.IULB_ItemRevision revision = configuration != null ? configuration.DM_CurrentRevision() : null;
            if (revision != null)
                return revision;

            Rt_EDMS.IULB_Item releaseItem = configuration != null ? configuration.DM_ReleaseItem() : null;
            if (releaseItem == null)
                return null;

            var vault = Project.DM_Vault();
            if (vault == null)
                return null;

            try
            {
                revision = await vault.GetLatestRevisionByItemGuidAsync(releaseItem.GetGUID(), false).ConfigureAwait(true);
            }
            catch
            {
                revision = null;
            }
            return revision;
        }

        /// <summary>
        /// Forwards the exporter's progress calls to the client's percentage display: Init starts
        /// it, Update adds increments and Finish closes it.
        /// </summary>
        private class ExportProgress : IProgressCallback
        {
            public void Init(string initialString, int totalCount)
            {
                DXP.Utils.PercentInit(initialString, totalCount);
            }

            public void Update(int amountToIncrement)
            {
                DXP.Utils.PercentUpdateByNumber(amountToIncrement);
            }

            public void Finish()
            {
                DXP.Utils.PercentFinish();
            }
        }
        #endregion
    }
}

/*
 * Backs a WPF window that previews and exports a bill of materials, keeping the window's options
 * in step with the output generator's configuration. Option setters store a field through
 * SetAndRun and then call ApplyToConfiguration, which copies every field into
 * Configuration.General. Options that change content then rebuild the columns and rows from a
 * freshly fetched BOM manager. UpdateFromConfiguration works the other way, and a flag stops those
 * write-backs while it assigns each property. Column, sort, grouping and filter changes go
 * straight into Configuration, often through the WPF dispatcher so that a burst of grid events
 * becomes one update. Preview and export both end in the generator's GenerateOutput.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Melnotro.ActiveBOM;
using Melnotro.ActiveBOM.Options;
using Melnotro.BOM.Common.UI.BomParametersSelectorPanel;
using Melnotro.BOM.Common.UI.ColumnsSelectorPanel.ViewModels;
using Melnotro.BOM.Common.UI.Columns;
using Melnotro.BOM.Common.UI.Dialogs;
using Melnotro.BOM.Common.UI.TemplatePanel.ViewModels;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.BOM.Common.UI.ViewModels;
using Melnotro.BOM.Output;
using Melnotro.BOM.Report.Utils;
using Melnotro.BOM.Schema;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Extensions;
using Melnotro.Controls.Wpf.Settings;
using Melnotro.Controls.Wpf.Settings.SettingsDataContracts;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using Microsoft.Win32;
using RT_Workspace;
using WpfMessageBox = Melnotro.Controls.Wpf.MessageBox;

using Melnotro.BOM.Export;
using Melnotro.Edp.Classes;

namespace Melnotro.BOM.Report.ViewModels
{
  /// <summary>
  /// The editable option values live in this class's fields, while the generator's Configuration
  /// holds what the generator reads. ApplyToConfiguration copies the fields into Configuration, and
  /// UpdateFromConfiguration copies Configuration back into the fields.
  /// </summary>
  public class BomReportViewModel : NotifyPropertyChangedBase, IBomParameterSourcesSelectionViewModel, IVariantViewModelContext
  {
    #region Constants private
    /// <summary>
    /// Used as the server name for the window's settings manager and as the help context passed to
    /// the column selection dialog.
    /// </summary>
    private const string ServerName = "BomReport";
    private const string IsPropertiesOpenedSettingName = "IsPropertiesOpened";
    #endregion Constants private

    #region Private fields
    private readonly IBomOutputGenerator outputGenerator;
    /// <summary>
    /// Rebuilt from BomManager.Schema.Components on every Update, so each row's index is the
    /// component's position in the current schema.
    /// </summary>
    private readonly SourcedCollection<BomReportRowViewModel> rows;
    /// <summary>
    /// Every template ever assigned to Template is kept here. This keeps a template in the list
    /// even when TemplateList.AllAvailable does not return it, because GetAvailableTemplates
    /// appends the entries from here that are missing.
    /// </summary>
    private readonly HashSet<TemplateInfo> customTemplatesHistory;

    /// <summary>
    /// Filled lazily by BomManager. It is cleared before each rebuild and row update and after each
    /// ApplyToConfiguration, so the next access asks the generator for a manager that reflects the
    /// current configuration.
    /// </summary>
    private IBomManager managerCached;

    private ExporterViewModel exporter;
    private TemplateInfo template;
    private string currency;
    private int productionQuantity;
    /// <summary>
    /// True only while UpdateFromConfiguration runs. OnConfigurationPropertyChangedEx returns at
    /// once while it is set, so loading many properties does not write each one back or trigger a
    /// rebuild per property.
    /// </summary>
    private bool isUpdatingFromConfigurationNow;
    private bool showNotFitted;
    private bool includeDbParametersInVariants;
    private bool includeAlternatives;
    private int solutionsPerItem;
    private int suppliersPerSolution;
    private bool addToProject;
    private bool openExported;
    private bool reportBOMViolationsInMessages;
    private bool includePcbParameters;
    private bool includeDatabaseParameters;
    private bool includeDocumentParameters;
    private bool includeCloudParameters;
    private bool includeVaultParameters;
    private SupplyChainUpdateMode supplyChainUpdateMode;

    private string searchString;
    /// <summary>
    /// Set while a visibility callback is queued on the dispatcher, so further grid events before
    /// it runs are dropped; the callback itself clears it.
    /// </summary>
    private bool columnsVisibilityApplyScheduled;
    private bool isPropertiesOpened;
    #endregion

    #region Private properties
    private Melnotro.BOM.Output.Config.IBomOutputConfiguration Configuration
    {
      get { return outputGenerator.Configuration; }
    }

    private IBomManager BomManager
    {
      // Reuses the cached manager until something sets managerCached to null; the next read then
      // calls GetBomManager again.
      get { return managerCached ?? (managerCached = outputGenerator.GetBomManager()); }
    }

    private IProject Project
    {
      get { return outputGenerator.Project;}
    }

    private Melnotro.ActiveBOM.IActiveBomManager ActiveBomManager
    {
      // Null when the manager is not an active BOM manager. AvailableBomSets guards this with ?.,
      // and InitColumns reads it only when IsActiveBom is true.
      get { return BomManager as Melnotro.ActiveBOM.IActiveBomManager; }
    }

    /// <summary>
    /// Assigned at the end of the constructor; the IsPropertiesOpened setter depends on it being
    /// set.
    /// </summary>
    private readonly ISettingsManager settingsManager;
    #endregion

    #region Public constructors
    /// <summary>
    /// The order of steps matters. The collections and sourced values hold lambdas that read
    /// BomManager only when updated. UpdateFromConfiguration then loads the options with
    /// write-backs suppressed, and RebuildContent fills the columns and rows. The last step reads
    /// the saved panel state straight into the field, so loading it does not save it again.
    /// </summary>
    public BomReportViewModel(IBomOutputGenerator outputGenerator)
    {
      this.outputGenerator = outputGenerator;

      customTemplatesHistory = new HashSet<TemplateInfo>();
      // Each row wraps one schema component together with its index.
      rows = new SourcedCollection<BomReportRowViewModel>(() => BomManager.Schema.Components
        .Select((c, i) => new BomReportRowViewModel(i, c)));

      // Each time the rows change, TotalRows and ShowNotFittedEnabled are recomputed from the new
      // schema.
      rows.CollectionChanged += Rows_Changed;

      Columns = new BomReportColumnsModel();
      // Column visibility edits reach Configuration.VisibleOrder through this handler, and edits
      // to the grid's own columns come through VisibleColumns_ItemChanged.
      Columns.ColumnChanged += Columns_ItemChanged;
      GroupingColumns = new BomReportColumnsModel();
      GroupingColumns.Items.CollectionChanged += GroupingColumns_Changed;
      VisibleColumns = new ObservableItemsCollection<BomReportColumn>();
      VisibleColumns.ItemChanged += VisibleColumns_ItemChanged;

      AvailableVariants = new SourcedCollection<VariantViewModel>(() => VariantViewModel.ForProject(Project, this));
      AvailableCurrencies = new SourcedCollection<string>(() => BomManager.AvailableCurrencies);
      AvailableBomSets = new SourcedCollection<BomSetViewModel>(() => BomSetViewModel
        .ForSetOfSets(ActiveBomManager?.Options.BomSets.Items));
      // The list is built around the current Exporter, so the Exporter setter updates it after
      // each change.
      AvailableExporters = new SourcedCollection<ExporterViewModel>(
        () => ExporterViewModel.GetAllAvailable(Exporter));
      // Null when the server manager returns no enterprise vault.
      ConnectionName = EDP.Utils.GetDXPServerManager().GetEnterpriseVault()?.GetHRID();
      RefreshAvailableTemplates();

      Title = new SourcedValue<string>(ComposeTitle);
      // Reads the "TotalRows" total from the schema and falls back to 0 when it is absent.
      TotalRows = new SourcedValue<int>(() => BomManager.Schema.Totals.Get("TotalRows", 0));
      // Custom grouping is allowed in edit view, or at any time for a BOM that is not active.
      // This_PropertyChanged refreshes the value when ViewMode changes.
      CanCustomGroup = new SourcedValue<bool>(() => ViewMode == ActiveBomViewMode.Edit || !IsActiveBom);
      ShowNotFittedEnabled = new SourcedValue<bool>(() => !Variant.IsNoVariation);
      IncludeAlternativesEnabled = new SourcedValue<bool>(() => IsActiveBom);
      IncludeDbParametersInVariantsEnabled = new SourcedValue<FeatureAvailability>(
        GetIncludeDbParametersInVariantsAvailability);
      // The file dialog is offered only when no listed template comes from the vault.
      SelectTemplateDialogAvailable = new SourcedValue<bool>(
        () => !AvailableTemplates.Cast<TemplateInfo>().Any(t => t.IsFromVault));
      //Для multi-board
      var notMultiBoard = outputGenerator.Project.DM_GetDefaultPcbType() != "MultiBoardAssembly";
      // These three flags are fixed for the life of the view model, because they are get-only and
      // computed once from the project's default PCB type.
      IsConsolidatedViewEnabled = notMultiBoard;
      IsIncludeDocumentParametersEnabled = notMultiBoard;
      IsIncludePcbParametersEnabled = notMultiBoard;

      PreviewCommand = new DelegateCommand(PreviewReport);
      SelectColumnsCommand = new DelegateCommand(OpenSelectColumnsDialog);
      ExportCommand = new DelegateCommand(ExportReport);
      // Enabled only when more than one PCB document exists; see CanChangePcbDocument.
      ChangePcbDocumentCommand = new DelegateCommand(ChangePcbDocument, CanChangePcbDocument);
      SelectTemplateFileCommand = new DelegateCommand(SelectTemplateFile);
      // The command's enabled state and title come from GetRestoreFromBomDocState.
      RestoreFromBomDocCommand = new TitledCommand(RestoreFromBomDoc, GetRestoreFromBomDocState);

      // Subscribed before the initial load, so properties raised during UpdateFromConfiguration
      // pass through the handler too. IsLoaded is still false at that point, so the BOM set is not
      // dropped.
      PropertyChanged += This_PropertyChanged;

      UpdateFromConfiguration();
      RebuildContent();

      settingsManager = SettingsService.SettingsFactory.GetSettingsManager("BomReportWindow", ServerName);
      // Defaults to true when the setting does not exist yet.
      isPropertiesOpened = (bool) settingsManager.GetOrCreateSetting<bool>(IsPropertiesOpenedSettingName, true).SettingValue;
    }
    #endregion Public constructors

    /// <summary>
    /// Creates a new default view each time, so the view's grouping and notification start fresh.
    /// Entries are grouped by Location only when both project and this-machine templates are
    /// present; otherwise the list stays flat.
    /// </summary>
    private void RefreshAvailableTemplates()
    {
      AvailableTemplates = CollectionViewSource.GetDefaultView(GetAvailableTemplates());
      if (AvailableTemplates.Cast<TemplateInfo>().Any(t => t.Location == TemplateLocation.Project)
          && AvailableTemplates.Cast<TemplateInfo>().Any(t => t.Location == TemplateLocation.ThisMachine))
      {
        AvailableTemplates.GroupDescriptions.Add(new PropertyGroupDescription("Location"));
      }

      OnPropertyChanged(nameof(AvailableTemplates));
    }

    #region Public methods
    /// <summary>
    /// IsLoaded decides whether the PCB selection dialog may appear, whether the PCB change command
    /// is enabled and whether edits may drop the selected BOM set.
    /// </summary>
    public void NotifyViewLoaded()
    {
      IsLoaded = true;
    }

    public void NotifyViewUnloaded()
    {
      IsLoaded = false;
    }
    #endregion

    #region Public properties
    public bool IsLoaded { get; private set; }
    public bool IsActiveBom
    {
      get { return BomManager.IsActiveBom(); }
    }

    public SourcedCollection<VariantViewModel> AvailableVariants { get; }
    public SourcedCollection<string> AvailableCurrencies { get; }
    public SourcedCollection<BomSetViewModel> AvailableBomSets { get; }
    public SourcedCollection<ExporterViewModel> AvailableExporters { get; }
    public ICollectionView AvailableTemplates { get; private set; }
    public string ConnectionName { get; private set; }

    public bool IsVariantChanged { get; private set; }
    /// <summary>
    /// The getter wraps the project's current variant in a new object on each call, so the setter
    /// compares with Equals. The setter switches the project variant without notification and
    /// refreshes the manager. It then rebuilds with an incremental supplier update, which fetches
    /// only when some catalog item still needs updating, and refreshes every value that depends on
    /// the variant.
    /// </summary>
    public VariantViewModel Variant
    {
      get { return new VariantViewModel(Project.DM_CurrentProjectVariant(), this); }
      set
      {
        if (!Variant.Equals(value))
        {
          IsVariantChanged = true;
          var project = value.GetProjectVariant(Project);
          outputGenerator.Project.DM_SetCurrentProjectVariantSilent(project);
          BomManager.Update();
          RebuildContent(updateSupplierData: true, fullUpdate: false);
          Title.Update();
          ShowNotFittedEnabled.Update();
          IncludeDbParametersInVariantsEnabled.Update();
          AvailableVariants.Update();
          RaisePropertyChanged(nameof(Variant));
        }
      }
    }

    /// <summary>
    /// No equality check: each assignment reapplies the filter to both column models.
    /// </summary>
    public string SearchString
    {
      get { return searchString; }
      set
      {
        searchString = value;
        GroupingColumns.SetFilter(searchString);
        Columns.SetFilter(searchString);
        OnPropertyChanged(nameof(SearchString));
      }
    }

    public string Currency
    {
      get { return currency; }
      set { SetAndRun(ref currency, value, OnConfigurationPropertyChangedRebuildContent); }
    }

    public ExporterViewModel Exporter
    {
      get { return exporter; }
      set
      {
        // Runs only when SetAndRun reports a change. Template is raised as well, because its
        // getter depends on whether the new exporter supports templates.
        if (SetAndRun(ref exporter, value, OnConfigurationPropertyChanged))
        {
          AvailableExporters.Update();
          OnPropertyChanged(nameof(Template));
        }
      }
    }

    public TemplateInfo Template
    {
      get
      {
        // Returns NoTemplate when there is no exporter or it does not support templates, but the
        // stored template is kept, so switching back restores it.
        if (Exporter?.SupportsTemplate != true) return TemplateInfo.NoTemplate;
        return template;
      }
      set
      {
        // Compares with the stored field, not the getter. The new template is written to
        // Configuration without a rebuild, and the list is refreshed so a custom template appears
        // in it.
        if (!Equals(value, template))
        {
          customTemplatesHistory.Add(value);
          template = value;
          OnConfigurationPropertyChanged();
          RefreshAvailableTemplates();
          OnPropertyChanged(nameof(Template));
          OnPropertyChanged(nameof(RelativePathToTemplate));
        }
      }
    }

    private BomSetViewModel bomSet = BomSetViewModel.NotSpecified;

    public BomSetViewModel BomSet
    {
      get { return bomSet; }
      set
      {
        // OnConfigurationPropertyChanged first writes the new set name into Configuration. For a
        // real set, the filters are checked, the set's settings are applied onto Configuration,
        // and OnConfigurationChanged reloads every option and rebuilds. Choosing NotSpecified only
        // stores a null name.
        if (!Equals(value, bomSet))
        {
          bomSet = value;
          OnConfigurationPropertyChanged();
          if (bomSet.IsSpecified)
          {
            string[] messages;
            var filterState = FilterCompatibility.EnsureFiltersAreValid(bomSet.BomSet, out messages);
            if (filterState != FilterCompatibility.FilterState.Valid)
            {
              // The warning shows only the first message returned by the filter check.
              WpfMessageBox.ShowWarning("Filter settings have been ignored.\n" + messages[0], "Invalid filter");
            }

            BomOutputUtils.ApplyTo(bomSet.BomSet, Configuration);
            OnConfigurationChanged();
          }
          OnPropertyChanged(nameof(BomSet));
        }
      }
    }

    /// <summary>
    /// A BOM that is not active always reports Edit and ignores assignments. Switching the view
    /// loads that view's saved visible columns and filter into the current ones before rebuilding.
    /// </summary>
    public ActiveBomViewMode ViewMode
    {
      get { return IsActiveBom ? Configuration.General.ViewType : ActiveBomViewMode.Edit; }
      set
      {
        if (IsActiveBom && value != Configuration.General.ViewType)
        {
          Configuration.General.ViewType = value;
          Configuration.VisibleOrder.Set(Configuration.VisibleColumns.Value[value].ToVisibleOrder());
          Configuration.Filter = Configuration.Filters.Value[value];
          RebuildContent();
          OnPropertyChanged(nameof(ViewMode));
          OnPropertyChanged(nameof(FilterCriteria));
        }
      }
    }

    public bool ShowNotFitted
    {
      get { return showNotFitted; }
      set
      {
        // When the option is switched on, the "Fitted" column is made visible, if it exists.
        if (SetAndRun(ref showNotFitted, value, OnConfigurationPropertyChangedRebuildContent))
        {
          if (value)
          {
            var fittedColumn = Columns.BomColumns.FirstOrDefault(col => col.Is(@"Fitted"));
            if (fittedColumn != null)
              fittedColumn.Visible = true;
          }
        }
      }
    }

    public bool IncludeDbParametersInVariants
    {
      get { return includeDbParametersInVariants; }
      set { SetAndRun(ref includeDbParametersInVariants, value, OnConfigurationPropertyChangedRebuildContent); }
    }

    public bool IncludeAlternatives
    {
      get { return includeAlternatives; }
      set { SetAndRun(ref includeAlternatives, value, OnConfigurationPropertyChangedRebuildContent); }
    }

    public int ProductionQuantity
    {
      get { return productionQuantity; }
      set { SetAndRun(ref productionQuantity, value, OnConfigurationPropertyChangedRebuildContent); }
    }

    public int SolutionsPerItem
    {
      get { return solutionsPerItem; }
      set { SetAndRun(ref solutionsPerItem, value, OnConfigurationPropertyChangedRebuildContent); }
    }

    public int SuppliersPerSolution
    {
      get { return suppliersPerSolution; }
      set { SetAndRun(ref suppliersPerSolution, value, OnConfigurationPropertyChangedRebuildContent); }
    }

    public bool AddToProject
    {
      get { return addToProject; }
      set { SetAndRun(ref addToProject, value, OnConfigurationPropertyChanged); }
    }

    public bool OpenExported
    {
      get { return openExported; }
      set { SetAndRun(ref openExported, value, OnConfigurationPropertyChanged); }
    }

    public bool ReportBOMViolationsInMessages
    {
      get { return reportBOMViolationsInMessages; }
      set { SetAndRun(ref reportBOMViolationsInMessages, value, OnConfigurationPropertyChanged); }
    }
    
    public bool ReportBOMViolationsInMessagesVisibility => BomManager.IssuesAvailable();

    public SupplyChainUpdateMode SupplyChainUpdateMode
    {
      get { return supplyChainUpdateMode; }
      // Content is always rebuilt, but supplier data is fetched again only when vault parameters
      // are included.
      set { SetAndRun(ref supplyChainUpdateMode, value, () => OnConfigurationPropertyChangedEx(updateSupplierData: IncludeVaultParameters)); }
    }

    public bool IncludePcbParameters
    {
      get { return includePcbParameters; }
      set
      {
        // The dialog appears only when the option is being switched on after the view has loaded.
        // If the user does not confirm it, the action returns before ApplyToConfiguration, the
        // rebuild and the title update.
        SetAndRun(ref includePcbParameters, value, () =>
        {
          if (value && IsLoaded)
          {
            var pcbDocs = Project.GetLogicalDocuments("PCB").ToList();
            // With zero or one PCB document there is nothing to choose, and the configured file
            // name is left as it is.
            if (pcbDocs.Count > 1)
            {
              var selectedPcbDoc = pcbDocs.FirstOrDefault(doc => doc.DM_FileName().Equals(
                Configuration.PcbDocumentFileName, StringComparison.OrdinalIgnoreCase));
              IDocument chosenPcbDoc;
              var dlgResult = SelectPcbDocumentDialog.Show(outputGenerator.Project, selectedPcbDoc, out chosenPcbDoc);
              if (dlgResult != true) return;
              Configuration.PcbDocumentFileName = chosenPcbDoc?.DM_FileName();
            }
          }

          OnConfigurationPropertyChangedRebuildContent();
          Title.Update();
        });
      }
    }

    public bool IncludeDatabaseParameters
    {
      get { return includeDatabaseParameters; }
      set
      {
        // The availability of database parameters in variants depends on this option, so it is
        // recomputed after a change.
        if (SetAndRun(ref includeDatabaseParameters, value, OnConfigurationPropertyChangedRebuildContent))
        {
          IncludeDbParametersInVariantsEnabled.Update();
        }
      }
    }

    public bool IncludeDocumentParameters
    {
      get { return includeDocumentParameters; }
      set { SetAndRun(ref includeDocumentParameters, value, OnConfigurationPropertyChangedRebuildContent); }
    }

    /// <summary>
    /// Cloud parameters are offered only for an active BOM.
    /// </summary>
    public bool IncludeCloudParametersAvailable => BomManager.IsActiveBom();

    public bool IncludeCloudParameters
    {
      get { return includeCloudParameters; }
      // Switching cloud parameters on fetches supplier data in full before rebuilding; switching
      // them off only rebuilds.
      set { SetAndRun(ref includeCloudParameters, value, () => OnConfigurationPropertyChangedEx(updateSupplierData: value)); }
    }
    
    public bool IncludeVaultParametersAvailable => true;

    public bool IsIncludePcbParametersEnabled { get; }

    public bool IsIncludeDocumentParametersEnabled { get; }

    public bool IncludeVaultParameters
    {
      get { return includeVaultParameters; }
      set { SetAndRun(ref includeVaultParameters, value, () => OnConfigurationPropertyChangedEx(updateSupplierData: value)); }
    }

    /// <summary>
    /// Converts a local template between a path relative to the project's folder and an absolute
    /// path. The converted template replaces the old one in Template, and the old form is removed
    /// from the history so the list does not show both forms.
    /// </summary>
    public bool RelativePathToTemplate
    {
      get { return Template.FileNameIsRelative; }
      set
      {
        // Asking for a relative path on a template that does not support it is ignored.
        if (value && !Template.SupportsRelativePath) return;

        var currentFileName = Template.FileName;
        var projectDir = Path.GetDirectoryName(Project.DM_ProjectFullPath());
        TemplateInfo newTemplate = null;

        if (value)
        {
          if (!TemplateInfo.IsPathRelative(currentFileName))
          {
            newTemplate = TemplateInfo.LocalFile(currentFileName.GetRelativePath(projectDir));
          }
        }
        else
        {
          if (TemplateInfo.IsPathRelative(currentFileName))
          {
            newTemplate = TemplateInfo.LocalFile(projectDir.GetAbsolutePath(currentFileName));
          }
        }

        // The path is already in the requested form, so there is nothing to replace.
        if (newTemplate == null) return;

        newTemplate.FileNameIsRelative = value;
        var oldTemplate = Template;
        // Assigning Template adds the new form to the history and writes it to Configuration.
        Template = newTemplate;
        if (!Template.Equals(oldTemplate))
        {
          customTemplatesHistory.Remove(oldTemplate);
          RefreshAvailableTemplates();
        }

        OnConfigurationPropertyChanged();
      }
    }

    public SourcedValue<string> Title { get; }
    public SourcedValue<int> TotalRows { get; }

    public ReadOnlyObservableCollection<BomReportRowViewModel> Rows => rows.AsReadonly;

    public BomReportColumnsModel Columns { get; }

    public ObservableItemsCollection<BomReportColumn> VisibleColumns { get; }

    public BomReportColumnsModel GroupingColumns { get; }

    public SourcedValue<bool> CanCustomGroup { get; }

    public SourcedValue<bool> ShowNotFittedEnabled { get; }

    public SourcedValue<bool> IncludeAlternativesEnabled { get; }

    public SourcedValue<FeatureAvailability> IncludeDbParametersInVariantsEnabled { get; }

    public SourcedValue<bool> SelectTemplateDialogAvailable { get; }

    public ICommand SelectColumnsCommand { get; }

    public ICommand PreviewCommand { get; }

    public ICommand ExportCommand { get; }

    public ICommand ChangePcbDocumentCommand { get; }

    public ICommand SelectTemplateFileCommand { get; }

    public TitledCommand RestoreFromBomDocCommand { get; }
    #endregion

    /// <summary>
    /// The filter is stored in Configuration as a string. For an active BOM it is also saved under
    /// the current view mode, so switching back to that view restores it. Only the rows are
    /// refreshed, not the columns.
    /// </summary>
    public CriteriaOperator FilterCriteria
    {
      get { return Configuration.Filter.FromStringToCriteria(); }
      set
      {
        var text = value.FromCriteriaToString();
        Configuration.Filter = text;
        if (IsActiveBom)
        {
          Configuration.Filters.Value[ViewMode] = text;
        }
        UpdateRows();
        OnPropertyChanged(nameof(FilterCriteria));
      }
    }

    /// <summary>
    /// Equal sequences are ignored, because tuples compare by value. Any other change drops the
    /// selected BOM set, unless InitColumns has cleared isResettingBomSetAllowedOnSortOrderChange
    /// while it resets the grid's sort order itself.
    /// </summary>
    public IReadOnlyList<Tuple<string, ListSortDirection>> SortOrder
    {
      get { return Configuration.SortOrder.ToList(); }
      set
      {
        if (Configuration.SortOrder.SequenceEqual(value)) return;
        Configuration.SortOrder.Set(value.ToList());
        if (isResettingBomSetAllowedOnSortOrderChange)
        {
          BomSet = BomSetViewModel.NotSpecified;
        }
        UpdateRows();
        OnPropertyChanged(nameof(SortOrder));
      }
    }

    public bool IsPropertiesOpened
    {
      get { return isPropertiesOpened; }
      // Each change is saved to the settings store at once.
      set { SetAndRun(ref isPropertiesOpened, value, () => SaveIsPropertiesOpenedSetting(value), IsPropertiesOpenedSettingName); }
    }

    public bool IsConsolidatedViewEnabled { get; }

    /// <summary>
    /// Cleared only inside InitColumns's local SetSortOrder, and restored in a finally block.
    /// </summary>
    private bool isResettingBomSetAllowedOnSortOrderChange = true;
    #region Private methods

    private void SaveIsPropertiesOpenedSetting(bool value)
    {
      settingsManager.GetOrCreateSetting<bool>(IsPropertiesOpenedSettingName, true).SettingValue = value;
      settingsManager.SaveSettings();
    }

    private void OnConfigurationPropertyChangedRebuildContent()
    {
      OnConfigurationPropertyChangedEx();
    }

    private void OnConfigurationPropertyChanged()
    {
      OnConfigurationPropertyChangedEx(needsRebuildContent: false);
    }

    /// <summary>
    /// Single path for option changes. It does nothing during UpdateFromConfiguration. Otherwise it
    /// writes all options to Configuration and rebuilds when asked to, and a supplier data fetch
    /// always forces a rebuild.
    /// </summary>
    private void OnConfigurationPropertyChangedEx(bool needsRebuildContent = true, bool updateSupplierData = false)
    {
      if (isUpdatingFromConfigurationNow) return;

      ApplyToConfiguration();
      if (updateSupplierData) needsRebuildContent = true;
      if (needsRebuildContent)
      {
        RebuildContent(updateSupplierData);
      }
    }

    /// <summary>
    /// Used after Configuration has changed from outside, such as an applied BOM set or a
    /// configuration restored from the BOM document. It reloads the options, tells the view about
    /// the values it reads from Configuration, and rebuilds.
    /// </summary>
    private void OnConfigurationChanged()
    {
      UpdateFromConfiguration();
      OnPropertyChanged(nameof(FilterCriteria));
      OnPropertyChanged(nameof(ViewMode));
      OnPropertyChanged(nameof(SortOrder));
      RebuildContent();
    }

    private void RebuildContent()
    {
      RebuildContent(updateSupplierData: false);
    }

    /// <summary>
    /// Gets a fresh manager and row list without rebuilding the columns; used for filter and sort
    /// changes.
    /// </summary>
    private void UpdateRows()
    {
      managerCached = null;
      rows.Update();
    }

    /// <summary>
    /// async void, so callers continue before an awaited supplier fetch finishes. The
    /// long-operation scope and the status bar message last until it completes. With fullUpdate
    /// false, the fetch runs only when BomHasItemsToUpdate is true. The schema is updated after the
    /// fetch, then the columns and rows are rebuilt.
    /// </summary>
    private async void RebuildContent(bool updateSupplierData, bool fullUpdate = true)
    {
      // Cleared first, so every BomManager access below uses a manager built from the current
      // configuration.
      managerCached = null;
      using (LongOperation.BeginEnd())
      {
        if (updateSupplierData && (fullUpdate || BomHasItemsToUpdate))
        {
          DXP.Utils.StatusBarSetState(-10, "Loading data from server...");
          try
          {
            await BomManager.UpdateSupplierDataAsync(fullUpdate);
            // Required in order to update sort order column data.
            BomManager.UpdateSchema();
          }
          finally
          {
            DXP.Utils.StatusBarSetState(-11, "");
          }
        }

        InitColumns();
        rows.Update();
      }
    }

    /// <summary>
    /// True when at least one catalog item can be updated and has not been updated yet.
    /// </summary>
    private bool BomHasItemsToUpdate => BomManager.Schema.Components.Any(c => c.CatalogItem.CanUpdate && !c.CatalogItem.IsUpdated);

    /// <summary>
    /// The available lists are refreshed first, so the template and BOM set lookups below see
    /// current items. The template is chosen from Configuration only when its actual file exists;
    /// otherwise NoTemplate is used. The BOM set is written to the field rather than the property,
    /// so the set is not applied again and no rebuild starts.
    /// </summary>
    private void UpdateFromConfiguration()
    {
      isUpdatingFromConfigurationNow = true;
      try
      {
        AvailableCurrencies.Update();
        AvailableBomSets.Update();
        AvailableVariants.Update();

        BomOutputUtils.UpdateTemplateRevision(Configuration.General);
        Template = File.Exists(BomOutputUtils.GetTemplateActualFileName(Configuration.General, Project))
          ? TemplateList.GetSelectedTemplate(Configuration.General, AvailableTemplates.Cast<TemplateInfo>())
          : TemplateInfo.NoTemplate;
        ViewMode = Configuration.General.ViewType;
        Exporter = ExporterViewModel.ForMode(Configuration.General.BatchMode);
        Currency = Configuration.General.SupplierCurrency;
        IncludeAlternatives = Configuration.General.IncludeAlternatives;
        ShowNotFitted = Configuration.General.NotFitted;
        IncludeAlternatives = Configuration.General.IncludeAlternatives;
        AddToProject = Configuration.General.AddToProject;
        OpenExported = Configuration.General.OpenExported;
        ReportBOMViolationsInMessages = Configuration.General.ReportBOMViolationsInMessages;
        IncludeDbParametersInVariants = Configuration.General.DatabasePriority;
        ProductionQuantity = Configuration.General.SupplierProdQty;
        SolutionsPerItem = Configuration.General.SolutionsPerItem;
        SuppliersPerSolution = Configuration.General.SuppliersPerSolution;
        IncludePcbParameters = Configuration.General.IncludePcbData;
        IncludeDatabaseParameters = Configuration.General.Database;
        IncludeDocumentParameters = Configuration.General.IncludeDocumentData;
        IncludeCloudParameters = Configuration.General.IncludeCloudData;
        IncludeVaultParameters = Configuration.General.IncludeVaultData;
        // UseDirectApi true maps to RealTime, and false maps to FromDocument.
        SupplyChainUpdateMode = Configuration.General.UseDirectApi
          ? SupplyChainUpdateMode.RealTime
          : SupplyChainUpdateMode.FromDocument;

        bomSet = AvailableBomSets.FirstOrDefault(vm => vm?.BomSet?.Name == Configuration.General.BomSetName) ?? BomSetViewModel.NotSpecified;
        OnPropertyChanged(nameof(BomSet));
      }
      finally
      {
        isUpdatingFromConfigurationNow = false;
      }
    }

    /// <summary>
    /// Copies every option into Configuration.General, then drops the cached manager so it is
    /// rebuilt from these values.
    /// </summary>
    private void ApplyToConfiguration()
    {
      Configuration.General.ViewType = ViewMode;
      Configuration.General.BatchMode = Exporter.ReportMode;
      Configuration.General.TemplateFilename = Template.FileName;
      Configuration.General.TemplateVaultGuid = Template.VaultGuid;
      Configuration.General.TemplateRevisionGuid = Template.RevisionGuid;
      Configuration.General.SupplierCurrency = Currency;
      Configuration.General.NotFitted = ShowNotFitted;
      Configuration.General.IncludeAlternatives = IncludeAlternatives;
      Configuration.General.AddToProject = AddToProject;
      Configuration.General.OpenExported = OpenExported;
      Configuration.General.ReportBOMViolationsInMessages = ReportBOMViolationsInMessages;
      Configuration.General.DatabasePriority = IncludeDbParametersInVariants;
      Configuration.General.SupplierProdQty = ProductionQuantity;
      Configuration.General.SolutionsPerItem = SolutionsPerItem;
      Configuration.General.SuppliersPerSolution = SuppliersPerSolution;
      Configuration.General.IncludePcbData = IncludePcbParameters;
      Configuration.General.Database = IncludeDatabaseParameters;
      Configuration.General.IncludeDocumentData = IncludeDocumentParameters;
      Configuration.General.IncludeVaultData = IncludeVaultParameters;
      Configuration.General.IncludeCloudData = IncludeCloudParameters;
      Configuration.General.UseDirectApi = SupplyChainUpdateMode == SupplyChainUpdateMode.RealTime;
      Configuration.General.BomSetName = bomSet?.BomSet?.Name;

      managerCached = null;
    }

    /// <summary>
    /// Returns -1 when there are no columns. It is passed to each column as a delegate, so the
    /// maximum is computed when a column asks for it, not when the column is created.
    /// </summary>
    private int GetMaxVisibleIndex()
    {
      if (!Columns.Items.Any()) return -1;
      return Columns.Items.Max(c => (c as BomReportColumn).VisibleIndex);
    }

    /// <summary>
    /// Rebuilds the column models from the schema and Configuration. Only non-system parameters
    /// from included sources are kept, keyed by name without regard to case. Columns are then
    /// marked visible, sorted and aliased from the configuration. The grid's sort order is cleared,
    /// the visible columns are synced, and the saved sort is put back after data binding. Finally
    /// the grouping columns are set.
    /// </summary>
    private void InitColumns()
    {
      var columnsInfo = BomManager.Schema.ParameterDefinitions
        .Where(param => !param.IsSystem)
        .Select(param => new BomReportColumn(param.Name,
                                             BomSourceConverter.ConvertToColumnSource(param.Source),
                                             GetMaxVisibleIndex))
        .Where(col => IsSourceIncluded(col.Source))
        .ToDictionary(c => c.Name, StringComparer.OrdinalIgnoreCase);

      // Saved names missing from the schema get placeholder columns, so the saved layout survives.
      // For example, VisibleOrder [("Comment",100),("Quantity",50)] gives Comment index 0 and
      // width 100, and Quantity index 1 and width 50.
      var index = 0;
      foreach (var entry in Configuration.VisibleOrder)
      {
        var name = entry.Item1;
        BomReportColumn col;
        if (!columnsInfo.TryGetValue(name, out col))
        {
          col = new BomReportColumn(name, default(BomColumnSource), GetMaxVisibleIndex);
          columnsInfo.Add(name, col);
        }
        col.Width = entry.Item2;
        col.Visible = true;
        col.VisibleIndex = index;
        index++;
      }

      // Only columns that are found count towards the sort index. For example, a sort of [A, X, B]
      // with X missing gives A index 0 and B index 1.
      index = 0;
      foreach (var entry in this.Configuration.SortOrder)
      {
        BomReportColumn col;
        if (columnsInfo.TryGetValue(entry.Item1, out col))
        {
          col.SortDirection = entry.Item2;
          col.SortIndex = index;
          ++index;
        }
      }

      // Column aliases exist only in active BOM options; each alias applies to the column whose
      // name matches.
      if (IsActiveBom)
      {
        foreach (var alias in ActiveBomManager.Options.ColumnsAliases)
        {
          BomReportColumn column;
          if (columnsInfo.TryGetValue(alias.Item1, out column))
          {
            column.Alias = alias.Item2;
          }
        }
      }

      // The column list is ordered by name; VisibleIndex alone decides the order on screen.
      Columns.UpdateItems(columnsInfo.Values.OrderBy(col => col.Name));

      var savedSortOrder = SortOrder.ToList();
      void SetSortOrder(List<Tuple<string, ListSortDirection>> newSortOrder)
      {
        isResettingBomSetAllowedOnSortOrderChange = false;
        try
        {
          SortOrder = newSortOrder;
        }
        finally
        {
          isResettingBomSetAllowedOnSortOrderChange = true;
        }
      }
      // The sort is cleared before the visible columns change and restored at DataBind priority,
      // after the grid has bound. Only sort entries for visible columns are kept. For example,
      // [("Designator",Asc),("Value",Desc)] with Value hidden becomes [("Designator",Asc)].
      SetSortOrder(new List<Tuple<string, ListSortDirection>>());
      SetVisibleColumnsFromConfiguration(columnsInfo);
      Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, (Action)(() => SetSortOrder(savedSortOrder
        .Where(sortCol => VisibleColumns.Any(visibleCol => sortCol.Item1 == visibleCol.Name)).ToList())));

      // Grouping follows Configuration.GroupOrder, with placeholders for names the schema lacks.
      GroupingColumns.UpdateItems(GetSubset(columnsInfo, Configuration.GroupOrder.Select(entry => entry.Item1)));
    }

    /// <summary>
    /// Keeps the order of names and yields a placeholder column for any name not in the dictionary,
    /// so it never skips a name.
    /// </summary>
    private IEnumerable<BomReportColumn> GetSubset(IDictionary<string, BomReportColumn> source, IEnumerable<string> names)
    {
      foreach (var name in names)
      {
        BomReportColumn col;
        yield return source.TryGetValue(name, out col) ? col : new BomReportColumn(name, default(BomColumnSource), GetMaxVisibleIndex);
      }
    }

    /// <summary>
    /// The dialog lists the columns in their current visible order. After OK, each visible column's
    /// index is its position among the visible entries. For example, [A shown, B hidden, C shown]
    /// gives A index 0 and C index 1; B keeps its old index but becomes hidden.
    /// </summary>
    private void OpenSelectColumnsDialog()
    {
      var viewModel = new SelectColumnsViewModel(Columns.Items.Cast<BomReportColumn>().OrderBy(col => col.VisibleIndex)
        .Select(col => new ColumnDisplayViewModel { DisplayName = col.DisplayName, IsVisible = col.Visible, Origin = col }));
      if (!SelectColumns.ShowDialog(viewModel, new HelpWindowDecorator(ServerName, null, null))) return;

      var columnsViewModels = viewModel.ColumnsSource.ToList();
      var columnsViewModelsVisible = columnsViewModels.Where(c => c.IsVisible).ToList();
      var columns = new List<BomReportColumn>();
      foreach (var item in columnsViewModels)
      {
        if (item.Origin is BomReportColumn column)
        {
          column.Visible = item.IsVisible;
          if (column.Visible) column.VisibleIndex = columnsViewModelsVisible.IndexOf(item);
          columns.Add(column);
        }
      }

      Columns.UpdateItems(columns);
    }

    private void ExportReport()
    {
      // Creating the output folder happens even when the save dialog is later cancelled.
      var defaultFolder = MakeOutputFolder();
      var projectName = Path.GetFileNameWithoutExtension(Project.DM_ProjectFileName());
      var saveFileDialog = new System.Windows.Forms.SaveFileDialog
      {
        Filter = Exporter.Exporter.DisplayName() + "|" + Exporter.Exporter.FileMask(),
        DefaultExt = outputGenerator.GetOutputFileExtension(),
        InitialDirectory = defaultFolder,
        RestoreDirectory = false,
        FileName = string.IsNullOrWhiteSpace(projectName) ? "Bill of Materials" : projectName,
        AddExtension = true
      };
      if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

      string[] outputFiles;
      // Nothing is added or opened when generation fails or returns no files.
      if (!ExportToFile(saveFileDialog.FileName, out outputFiles) || outputFiles.NullOrNothing())
        return;

      if (AddToProject)
        foreach (var fileName in outputFiles)
          Project.DM_AddGeneratedDocument(fileName);

      // Only the first generated file is opened.
      if (OpenExported)
        Process.Start(outputFiles[0]);
    }

    private string MakeOutputFolder()
    {
      // Free documents have no project output path, so the dialog gets an empty initial directory.
      if (string.Equals(Project.DM_ObjectKindString(), @"Free Documents", StringComparison.OrdinalIgnoreCase))
        return string.Empty;
      var outputFolder = Project.DM_GetOutputPath();
      if (Project.DM_GetTimeStampedOutputFolder())
        outputFolder += @" " + GetDateAndTimeStamp();
      Directory.CreateDirectory(outputFolder);
      return outputFolder;
    }

    private string GetDateAndTimeStamp()
    {
      // Replaces the characters / \ ? * < > | : in the current culture's date and time text with
      // '-', so the result can be part of a folder name.
      return Regex.Replace(DateTime.Now.ToString(), @"[/\\?*<>|:]", @"-");
    }

    /// <summary>
    /// Generates into a temporary file name. The template file and every output file are marked for
    /// deletion after reboot, even when generation fails. The first output file is then opened.
    /// </summary>
    private void PreviewReport()
    {
      var tempFileMask = FileUtils.GetTempFileName(outputGenerator.GetOutputFileExtension());
      var outputFiles = new string[0];
      try
      {
        if (!ExportToFile(tempFileMask, out outputFiles) || outputFiles.NullOrNothing()) return;
      }
      finally
      {
        if (File.Exists(tempFileMask))
          FileUtils.MarkDeleteAfterReboot(tempFileMask);
        // outputFiles starts as an empty array, so this loop can run even if ExportToFile throws.
        if (outputFiles != null)
          foreach (var fileName in outputFiles)
            if (File.Exists(fileName))
              FileUtils.MarkDeleteAfterReboot(fileName);
      }
      if (outputFiles.Length > 0)
        Process.Start(outputFiles[0]);
    }

    private void ChangePcbDocument()
    {
      // Preselects the configured PCB document, matched without regard to case; pcbDoc is then
      // reused for the dialog's choice.
      var pcbDoc = Project.GetLogicalDocuments("PCB").FirstOrDefault(doc => doc.DM_FileName().Equals(
        Configuration.PcbDocumentFileName, StringComparison.OrdinalIgnoreCase));
      var dlgResult = SelectPcbDocumentDialog.Show(Project, pcbDoc, out pcbDoc);
      if (dlgResult != true) return;
      Configuration.PcbDocumentFileName = pcbDoc?.DM_FileName();
      OnConfigurationPropertyChangedRebuildContent();
      Title.Update();
    }

    private bool CanChangePcbDocument()
    {
      // Skip(1).Any() means more than one PCB document exists.
      return IsLoaded && IncludePcbParameters && Project.GetLogicalDocuments("PCB").Skip(1).Any();
    }

    /// <summary>
    /// Only BomExportException is caught and shown; any other exception propagates to the caller.
    /// </summary>
    private bool ExportToFile(string fileName, out string[] outputFiles)
    {
      try
      {
        using (LongOperation.BeginEnd())
        {
          outputFiles = outputGenerator.GenerateOutput(null, fileName, false, true, false);
        }
        return true;
      }
      catch (BomExportException e)
      {
        WpfMessageBox.ShowError(e.Message, @"Error");
        outputFiles = new string[0];
        return false;
      }
    }

    private void SelectTemplateFile()
    {
      // A relative template name is resolved against the project's full path before it is used as
      // the dialog's start file.
      var templatePath = TemplateInfo.IsPathRelative(template.FileName)
        ? Project.DM_ProjectFullPath().GetAbsolutePath(template.FileName)
        : template.FileName;
      // System and vault templates have no useful local folder, so the dialog starts from the
      // project instead.
      var dir = Template.IsSystem || Template.IsFromVault
        ? Project.DM_ProjectFullPath()
        : templatePath;

      var dialog = new OpenFileDialog
      {
        Title = @"Choose Template File for Report",
        Filter = @"Microsoft Excel Worksheets (*.xls;*.xlsx;*.xlt;*.xltx)|*.XLS;*.XLSX;*.XLT;*.XLTX|All Files (*.*)|*.*",
        FileName = templatePath,
        InitialDirectory = FileUtils.TryGetDirectoryName(dir, out dir) ? dir : @"",
        CheckFileExists = true
      };
      if (dialog.ShowDialog() != true) return;
      Template = TemplateInfo.LocalFile(dialog.FileName);
    }

    private CommandState GetRestoreFromBomDocState()
    {
      // For a BOM that is not active, the command is disabled with an empty title; otherwise the
      // title names the BOM document's file.
      return !IsActiveBom
        ? new CommandState(false, "")
        : new CommandState(true, "Restore from " + Path.GetFileName(outputGenerator.DocumentPath));
    }

    private void RestoreFromBomDoc()
    {
      // A selected BOM set is applied again on top of the imported configuration, so its settings
      // take precedence, before every option is reloaded.
      outputGenerator.ImportConfigurationFromBomDocument();
      if (bomSet.IsSpecified) BomOutputUtils.ApplyTo(bomSet.BomSet, Configuration);
      OnConfigurationChanged();
    }

    private string ComposeTitle()
    {
      return outputGenerator.ReportTitle;
    }

    /// <summary>
    /// Checks run in order, and the first failing reason is returned: no database files, then no
    /// variant selected, then database parameters turned off.
    /// </summary>
    private FeatureAvailability GetIncludeDbParametersInVariantsAvailability()
    {
      if (!outputGenerator.Project.GetLogicalDocuments("DATABASELIB", "DATABASELINK").Any())
      {
        return new FeatureAvailability(false, @"Project contains neither Database Library nor Database Links files");
      }
      else if (Variant.IsNoVariation)
      {
        return new FeatureAvailability(false, @"No variant selected");
      }
      else if (!IncludeDatabaseParameters)
      {
        return new FeatureAvailability(false, @"Database Parameters disabled ('Columns' tab)");
      }

      return new FeatureAvailability(true);
    }

    /// <summary>
    /// Templates are sorted by location and then by name. NoTemplate is put at the front when
    /// missing, and history entries not already listed are appended after them.
    /// </summary>
    private IEnumerable<TemplateInfo> GetAvailableTemplates()
    {
      var templates = TemplateList.AllAvailable()
        .OrderBy(t => t.Location).ThenBy(t => t.DisplayName)
        .ToList();
      if (!templates.Contains(TemplateInfo.NoTemplate)) templates.Insert(0, TemplateInfo.NoTemplate);
      templates.AddRange(customTemplatesHistory.Except(templates));

      return templates;
    }

    /// <summary>
    /// Pcb, database, document and cloud columns depend on their include options, and the other
    /// listed sources always show. Any other source value throws, so a new source must be added
    /// here.
    /// </summary>
    private bool IsSourceIncluded(BomColumnSource columnSource)
    {
      switch (columnSource)
      {
        case BomColumnSource.Pcb:
          return IncludePcbParameters;
        case BomColumnSource.Database:
          return IncludeDatabaseParameters;
        case BomColumnSource.Document:
          return IncludeDocumentParameters;
        case BomColumnSource.Cloud:
          return IncludeCloudParameters;
        case BomColumnSource.Vault:
        case BomColumnSource.Manual:
        case BomColumnSource.CatalogItem:
        case BomColumnSource.CatalogSupplier:
        case BomColumnSource.CatalogSupplierResult:
          return true;
        default:
          throw new ArgumentOutOfRangeException(nameof(columnSource), columnSource, null);
      }
    }

    /// <summary>
    /// Handles only Visible changes. Showing a column passes columnsAppeared, so the columns are
    /// rebuilt once the new order has been stored.
    /// </summary>
    public void Columns_ItemChanged(object sender, PropertyChangedEventArgs args)
    {
      switch (args.PropertyName)
      {
        case nameof(IColumnViewModel.Visible):
          // The query is deferred, so it is read when the dispatcher callback runs, not when this
          // event fires.
          var visibleColumns = Columns.Items.Cast<BomReportColumn>().Where(col => col.Visible && col.VisibleIndex >= 0);
          OnVisibleColumnsChanged(columnsAppeared: true, visibleColumnsSource: visibleColumns);
          break;
      }
    }

    /// <summary>
    /// Width, visibility and order changes from the grid update the stored layout. VisibleColumns
    /// is raised on every item change, which can drop a selected BOM set in This_PropertyChanged.
    /// </summary>
    private void VisibleColumns_ItemChanged(object sender, ItemPropertyChangedEventArgs<BomReportColumn> e)
    {
      switch (e.PropertyName)
      {
        case nameof(IColumnViewModel.Width):
        case nameof(IColumnViewModel.Visible):
        case nameof(BomReportColumn.VisibleIndex):
          OnVisibleColumnsChanged(false, VisibleColumns);
          break;
      }
      OnPropertyChanged(nameof(VisibleColumns));
    }

    /// <summary>
    /// Posts at most one callback at a time. The callback orders the columns by VisibleIndex,
    /// truncates widths to int and compares the result with VisibleOrder. Only a difference is
    /// stored, both as the current order and for the current view mode, so the rebuild it may start
    /// settles instead of repeating.
    /// </summary>
    private void OnVisibleColumnsChanged(bool columnsAppeared,
      IEnumerable<BomReportColumn> visibleColumnsSource)
    {
      if (columnsVisibilityApplyScheduled) return;
      columnsVisibilityApplyScheduled = true;

      Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() =>
      {
        var visibleColumns = visibleColumnsSource
          .OrderBy(col => col.VisibleIndex)
          .Select(col => Tuple.Create(col.Name, (int)col.Width))
          .ToList();

        if (!visibleColumns.SequenceEqual(Configuration.VisibleOrder))
        {
          Configuration.VisibleOrder.Set(visibleColumns);
          Configuration.VisibleColumns.Value[ViewMode] = visibleColumns
            .Select(tuple => new GridColumnInfo(tuple.Item1, tuple.Item2)).ToList();

          if (columnsAppeared) InitColumns();
        }
        columnsVisibilityApplyScheduled = false;
      }));
    }

    /// <summary>
    /// Removes and adds only the columns whose names changed, so the grid keeps the columns it
    /// already has. Each column's VisibleIndex is then its position in VisibleOrder. Names are
    /// compared with case here, while columnsInfo ignores case.
    /// </summary>
    private void SetVisibleColumnsFromConfiguration(Dictionary<string, BomReportColumn> columnsInfo)
    {
      var visibleColumnsFromConfig = GetSubset(columnsInfo, Configuration.VisibleOrder.Select(entry => entry.Item1))
        .ToList();

      var columnsToRemove = VisibleColumns.Where(col => !visibleColumnsFromConfig.Any(configCol =>
        string.Equals(col.Name, configCol.Name))).ToList();
      var columnsToAdd = visibleColumnsFromConfig.Where(configCol => !VisibleColumns.Any(col =>
        string.Equals(col.Name, configCol.Name))).ToList();

      foreach (var col in columnsToRemove) VisibleColumns.Remove(col);
      foreach (var col in columnsToAdd) VisibleColumns.Add(col);

      var columnNames = Configuration.VisibleOrder.Select(vo => vo.Item1).ToList();
      foreach (var col in VisibleColumns)
        col.VisibleIndex = columnNames.IndexOf(col.Name);
    }

    /// <summary>
    /// Each grouping column becomes a (name, true) entry. Equal orders are ignored; otherwise the
    /// order is stored and a rebuild is posted to the dispatcher.
    /// </summary>
    private void GroupingColumns_Changed(object sender, NotifyCollectionChangedEventArgs e)
    {
      var newGroupOrder = GroupingColumns.Items
        .Select(column => Tuple.Create(column.Name, true))
        .ToList();

      if (newGroupOrder.SequenceEqual(Configuration.GroupOrder)) return;
      Configuration.GroupOrder.Set(newGroupOrder);
      Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)RebuildContent);
    }

    private void Rows_Changed(object sender, NotifyCollectionChangedEventArgs e)
    {
      ShowNotFittedEnabled.Update();
      TotalRows.Update();
    }

    /// <summary>
    /// A selected BOM set is dropped once the loaded view changes its view mode, filter or visible
    /// columns so that Configuration no longer matches the set.
    /// </summary>
    private void This_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (BomSet.IsSpecified && IsLoaded && BomSetRelatedProperties.Contains(e.PropertyName)
          && BomOutputUtils.IsChangedAgainst(BomSet.BomSet, Configuration))
      {
        BomSet = BomSetViewModel.NotSpecified;
      }

      switch (e.PropertyName)
      {
        case nameof(ViewMode):
          CanCustomGroup.Update();
          break;
      }
    }

    /// <summary>
    /// Only changes to these properties can drop the selected BOM set.
    /// </summary>
    private static string[] BomSetRelatedProperties { get; } = { nameof(ViewMode), nameof(FilterCriteria), nameof(VisibleColumns) };
    #endregion
  }

}

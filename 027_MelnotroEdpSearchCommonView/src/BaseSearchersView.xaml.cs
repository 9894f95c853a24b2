/*
 * Code-behind for a WPF search view that exposes its templates, panel contents and layout options
 * as dependency properties, and that switches between a full and a compact layout depending on
 * width. Width changes go through CheckForCompactMode, which turns CompactModeEnabled on below
 * MinFullModeWidth unless DialogMode is set. That flag, IsDetailsAvailable and the expand button's
 * check state combine into a flags value, which SetupCompactDetailsLayout turns into row heights
 * for a details panel stacked under the main row. The details height is kept in
 * lastCompactDetailsHeight, loaded from CompactDetailsLayoutSettings when the details grid loads
 * and saved when it unloads. ToggleModeSwitch asks the hosting panel, through the client's GUI
 * manager, to resize to the width last used in the other mode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Melnotro.Controls.Wpf.DragDropSupport;
using Melnotro.Edp.Search.Common.View.Controls;
using Melnotro.Edp.Search.Common.View.Utils;
using Melnotro.Edp.Search.Common.View.Views.Details;
using RT_ClientServerInterface;

namespace Melnotro.Edp.Search.Common.View
{
    public partial class BaseSearchersView
    {
        /// <summary>
        /// Describes the compact details panel as flags: Visible when compact mode is on and
        /// details are available, and Expanded when the expand button is checked. Hidden is the
        /// empty set, so the reachable values are 0, 1, 2 and 3, and SetupCompactDetailsLayout has
        /// a case for each of them.
        /// </summary>
        [Flags]
        private enum CompactDetailsPanelStateEnum
        {
            Hidden = 0, Expanded = 1 << 0, Visible =  1 << 1
        }
        /// <summary>
        /// Set on the first layout pass in dialog mode, so the reset in
        /// BaseSearchersView_OnLayoutUpdated runs only once per instance.
        /// </summary>
        private bool dialogModeInitialized;
        /// <summary>
        /// Height of the expanded details area, remembered across collapses, splitter drags and
        /// saved sessions. GetDesiredCompactDetailsHeight treats values not above
        /// minCompactDetailsHeight as unset.
        /// </summary>
        private double lastCompactDetailsHeight;
        /// <summary>
        /// State last applied by SetupCompactDetailsLayout. Comparing against it lets the frequent
        /// calls from size and button events skip reapplying row heights. It starts as Hidden, the
        /// enum's zero value.
        /// </summary>
        private CompactDetailsPanelStateEnum lastCompactDetailsState;
        /// <summary>
        /// Created in LoadCompactDetailsLayoutSettings when the details grid loads and saved in its
        /// Unloaded handler, so it is null before the first load.
        /// </summary>
        private CompactDetailsLayoutSettings compactDetailsLayoutSettings;
        /// <summary>
        /// Default details height resolved at load time, used whenever no usable remembered height
        /// exists.
        /// </summary>
        private double defaultCompactDetailsHeigt;
        /// <summary>
        /// Widths recorded by ToggleModeSwitch when leaving each mode, used as the target width
        /// when switching back. Each stays null until its mode has been left once.
        /// </summary>
        private double? lastUsedNormalModeWidth;
        private double? lastUsedCompactModeWidth;

        /// <summary>
        /// The dependency properties that follow are the view's customization points, mostly
        /// templates and content for its regions. Only IsDetailsAvailable has a change callback, so
        /// the code-behind reads the others only when its own handlers run.
        /// </summary>
        public static readonly DependencyProperty AttributeFiltersPopupTemplateProperty =
            DependencyProperty.Register("AttributeFiltersPopupTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty BreadCrumbsTemplateProperty = DependencyProperty.Register(
            "BreadCrumbsTemplate", typeof (DataTemplate), typeof (BaseSearchersView), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to true, as do CategoriesPanelShowHeaderCollapsed and FiltersEnabled; all other
        /// bool properties here default to false.
        /// </summary>
        public static readonly DependencyProperty CategoriesPanelAvailableProperty =
            DependencyProperty.Register("CategoriesPanelAvailable", typeof (bool), typeof (BaseSearchersView),
                new PropertyMetadata(true));

        public static readonly DependencyProperty CategoriesPanelExpandedTemplateProperty =
            DependencyProperty.Register("CategoriesPanelExpandedTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty CategoriesPanelCollapsedTemplateProperty =
            DependencyProperty.Register("CategoriesPanelCollapsedTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty CategoriesPanelHeaderProperty = DependencyProperty.Register(
            "CategoriesPanelHeader", typeof (string), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty CategoriesPanelShowHeaderCollapsedProperty =
            DependencyProperty.Register("CategoriesPanelShowHeaderCollapsed", typeof (bool), typeof (BaseSearchersView),
                new PropertyMetadata(true));

        /// <summary>
        /// The default panel sizes (this one, DetailsCompactPanelDefaultHeight,
        /// DetailsPandelDefaultWidth and FiltersPandelDefaultWidth) are registered with
        /// AffectsMeasure, so changing one invalidates the measure pass.
        /// </summary>
        public static readonly DependencyProperty CategoriesPandelDefaultWidthProperty = DependencyProperty.Register(
            "CategoriesPandelDefaultWidth", typeof (double), typeof (BaseSearchersView),
            new FrameworkPropertyMetadata(210.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty CategoriesPanelFooterTemplateProperty =
            DependencyProperty.Register("CategoriesPanelFooterTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        /// <summary>
        /// Written by CheckForCompactMode on every width change and reset once in dialog mode by
        /// BaseSearchersView_OnLayoutUpdated. A value set from outside therefore lasts only until
        /// the next width change.
        /// </summary>
        public static readonly DependencyProperty CompactModeEnabledProperty =
            DependencyProperty.Register("CompactModeEnabled", typeof (bool), typeof (BaseSearchersView),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsStartupModeProperty = DependencyProperty.Register("IsStartupMode",
            typeof (bool), typeof (BaseSearchersView), new PropertyMetadata(false));

        public static readonly DependencyProperty CompactModeCategoriesItemTemplateProperty =
            DependencyProperty.Register("CompactModeCategoriesItemTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        /// <summary>
        /// LoadCompactDetailsLayoutSettings uses this only when it is above 1; otherwise the
        /// default carried by CompactDetailsLayoutSettingsArgs stays in effect.
        /// </summary>
        public static readonly DependencyProperty DetailsCompactPanelDefaultHeightProperty =
            DependencyProperty.Register("DetailsCompactPanelDefaultHeight", typeof (double), typeof (BaseSearchersView),
                new FrameworkPropertyMetadata(460.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty DetailsPandelDefaultWidthProperty =
            DependencyProperty.Register("DetailsPandelDefaultWidth", typeof (double), typeof (BaseSearchersView),
                new FrameworkPropertyMetadata(326.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty DetailsPanelHeaderProperty = DependencyProperty.Register(
            "DetailsPanelHeader", typeof (object), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty DetailsPanelHeaderTemplateProperty =
            DependencyProperty.Register("DetailsPanelHeaderTemplate", typeof (ControlTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty DifferentCompactDetailsPanelHeaderProperty =
            DependencyProperty.Register("DifferentCompactDetailsPanelHeader", typeof (bool), typeof (BaseSearchersView),
                new PropertyMetadata(false));

        public static readonly DependencyProperty DetailsPanelHeaderCompactProperty = DependencyProperty.Register(
            "DetailsPanelHeaderCompact", typeof (object), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty DetailsPanelHeaderCompactControlTemplateProperty =
            DependencyProperty.Register("DetailsPanelHeaderCompactControlTemplate", typeof (ControlTemplate),
                typeof (BaseSearchersView), new PropertyMetadata(null));

        /// <summary>
        /// When true, CheckForCompactMode never selects compact mode, and the first layout pass
        /// collapses the filters and clears CompactModeEnabled once.
        /// </summary>
        public static readonly DependencyProperty DialogModeProperty = DependencyProperty.Register("DialogMode",
            typeof (bool), typeof (BaseSearchersView), new PropertyMetadata(false));

        public static readonly DependencyProperty ErrorTextProperty = DependencyProperty.Register(
            "ErrorText", typeof (string), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty FiltersPanelFooterTemplateProperty =
            DependencyProperty.Register("FiltersPanelFooterTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty FiltersPandelDefaultWidthProperty =
            DependencyProperty.Register("FiltersPandelDefaultWidth", typeof (double), typeof (BaseSearchersView),
                new FrameworkPropertyMetadata(200.0, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty FiltersPanelExpandedTemplateProperty =
            DependencyProperty.Register("FiltersPanelExpandedTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));
        public static readonly DependencyProperty FiltersPanelCollapsedTemplateProperty =
            DependencyProperty.Register("FiltersPanelCollapsedTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty FiltersPanelHeaderProperty = DependencyProperty.Register(
            "FiltersPanelHeader", typeof (string), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty FiltersEnabledProperty = DependencyProperty.Register(
            "FiltersEnabled", typeof (bool), typeof (BaseSearchersView), new PropertyMetadata(true));

        /// <summary>
        /// Forced to false once on the first layout pass in dialog mode; later changes are not
        /// undone by that handler.
        /// </summary>
        public static readonly DependencyProperty FiltersExpandedProperty = DependencyProperty.Register(
            "FiltersExpanded", typeof (bool), typeof (BaseSearchersView), new PropertyMetadata(false));

        public static readonly DependencyProperty IsFiltersPopupOpenProperty = DependencyProperty.Register(
            "IsFiltersPopupOpen", typeof (bool), typeof (BaseSearchersView), new PropertyMetadata(false));

        public static readonly DependencyProperty MainGridFooterTemplateProperty =
            DependencyProperty.Register("MainGridFooterTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty MainGridTeaserTemplateProperty =
            DependencyProperty.Register("MainGridTeaserTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty MainGridTemplateProperty = DependencyProperty.Register(
            "MainGridTemplate", typeof (DataTemplate), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty StartupTemplateProperty =
            DependencyProperty.Register("StartupTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedComponentDetailsExpandedTemplateProperty =
            DependencyProperty.Register("SelectedComponentDetailsExpandedTemplate", typeof (DataTemplate),
                typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedComponentDetailsCollapsedTemplateProperty =
            DependencyProperty.Register("SelectedComponentDetailsCollapsedTemplate", typeof (DataTemplate),
                typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedComponentDetailsExpandedCompactTemplateProperty =
            DependencyProperty.Register("SelectedComponentDetailsExpandedCompactTemplate", typeof (DataTemplate),
                typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedComponentDetailsCollapsedCompactTemplateProperty =
            DependencyProperty.Register("SelectedComponentDetailsCollapsedCompactTemplate", typeof (DataTemplate),
                typeof (BaseSearchersView), new PropertyMetadata(null));

        /// <summary>
        /// Registered without metadata, so its default is null rather than zero.
        /// </summary>
        public static readonly DependencyProperty SearchResultsCountProperty =
            DependencyProperty.Register("SearchResultsCount", typeof (long?), typeof (BaseSearchersView));

        public static readonly DependencyProperty SearchTextBoxFiltersPopupTemplateProperty =
            DependencyProperty.Register("SearchTextBoxFiltersPopupTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SearchTextBoxTextProperty =
            DependencyProperty.Register("SearchTextBoxText", typeof (string), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SearchTextBoxEnterCommandProperty =
            DependencyProperty.Register("SearchTextBoxEnterCommand", typeof (ICommand), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        /// <summary>
        /// Its string form is part of the key used by LoadCompactDetailsLayoutSettings. A change
        /// after the details grid has loaded takes effect only at the next load.
        /// </summary>
        public static readonly DependencyProperty SearchModuleProperty =
            DependencyProperty.Register("SearchModule", typeof (SearchModuleType), typeof (BaseSearchersView),
                new PropertyMetadata(SearchModuleType.None));

        public static readonly DependencyProperty SearchPanelTemplateProperty =
            DependencyProperty.Register("SearchPanelTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty RecentlyUsedItemsSourceProperty =
            DependencyProperty.Register("RecentlyUsedItemsSource", typeof (object), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty RecentlyUsedItemTemplateProperty =
            DependencyProperty.Register("RecentlyUsedItemTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        public static readonly DependencyProperty CommandPanelContentProperty = DependencyProperty.Register(
            "CommandPanelContent", typeof (object), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandFullPanelContentProperty = DependencyProperty.Register(
            "CommandFullPanelContent", typeof (object), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty SearchOptionsButtonContentProperty =
            DependencyProperty.Register("SearchOptionsButtonContent", typeof (object), typeof (BaseSearchersView),
                new PropertyMetadata(null));

        /// <summary>
        /// Carries the only change callback here, because this value feeds the Visible bit of
        /// CompactDetailsPanelState and the details rows must follow it.
        /// </summary>
        public static readonly DependencyProperty IsDetailsAvailableProperty = DependencyProperty.Register(
            "IsDetailsAvailable", typeof (bool), typeof (BaseSearchersView), new PropertyMetadata(false, IsDetailsAvailablePropertyChangedCallback));

        /// <summary>
        /// Rewritten on every layout pass to "BaseMarkupView" or "BaseMarkupViewDialog" depending
        /// on DialogMode, so a value assigned from outside does not last.
        /// </summary>
        public static readonly DependencyProperty SettingsViewNameProperty = DependencyProperty.Register(
            "SettingsViewName", typeof (string), typeof (BaseSearchersView), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedCategoryAdditionalInfoTemplateProperty = DependencyProperty.Register(
            "SelectedCategoryAdditionalInfoTemplate", typeof (DataTemplate), typeof (BaseSearchersView),
            new PropertyMetadata(null));

        public object SearchOptionsButtonContent
        {
            get { return GetValue(SearchOptionsButtonContentProperty); }
            set { SetValue(SearchOptionsButtonContentProperty, value); }
        }

        public bool IsDetailsAvailable
        {
            get { return (bool) GetValue(IsDetailsAvailableProperty); }
            set { SetValue(IsDetailsAvailableProperty, value); }
        }

        public object CommandPanelContent
        {
            get { return GetValue(CommandPanelContentProperty); }
            set { SetValue(CommandPanelContentProperty, value); }
        }

        public object CommandFullPanelContent
        {
            get { return GetValue(CommandFullPanelContentProperty); }
            set { SetValue(CommandFullPanelContentProperty, value); }
        }

        public ControlTemplate DetailsPanelHeaderTemplate
        {
            get { return (ControlTemplate) GetValue(DetailsPanelHeaderTemplateProperty); }
            set { SetValue(DetailsPanelHeaderTemplateProperty, value); }
        }

        public bool CategoriesPanelAvailable
        {
            get { return (bool) GetValue(CategoriesPanelAvailableProperty); }
            set { SetValue(CategoriesPanelAvailableProperty, value); }
        }

        public bool CompactModeEnabled
        {
            get { return (bool) GetValue(CompactModeEnabledProperty); }
            set { SetValue(CompactModeEnabledProperty, value); }
        }

        public bool IsStartupMode
        {
            get { return (bool) GetValue(IsStartupModeProperty); }
            set { SetValue(IsStartupModeProperty, value); }
        }

        public DataTemplate StartupTemplate
        {
            get { return (DataTemplate) GetValue(StartupTemplateProperty); }
            set { SetValue(StartupTemplateProperty, value); }
        }

        public DataTemplate AttributeFiltersPopupTemplate
        {
            get { return (DataTemplate) GetValue(AttributeFiltersPopupTemplateProperty); }
            set { SetValue(AttributeFiltersPopupTemplateProperty, value); }
        }

        public DataTemplate BreadCrumbsTemplate
        {
            get { return (DataTemplate) GetValue(BreadCrumbsTemplateProperty); }
            set { SetValue(BreadCrumbsTemplateProperty, value); }
        }

        public DataTemplate CategoriesPanelExpandedTemplate
        {
            get { return (DataTemplate) GetValue(CategoriesPanelExpandedTemplateProperty); }
            set { SetValue(CategoriesPanelExpandedTemplateProperty, value); }
        }

        public bool CategoriesPanelShowHeaderCollapsed
        {
            get { return (bool) GetValue(CategoriesPanelShowHeaderCollapsedProperty); }
            set { SetValue(CategoriesPanelShowHeaderCollapsedProperty, value); }
        }

        public DataTemplate CompactModeCategoriesItemTemplate
        {
            get { return (DataTemplate) GetValue(CompactModeCategoriesItemTemplateProperty); }
            set { SetValue(CompactModeCategoriesItemTemplateProperty, value); }
        }

        public DataTemplate CategoriesPanelCollapsedTemplate
        {
            get { return (DataTemplate) GetValue(CategoriesPanelCollapsedTemplateProperty); }
            set { SetValue(CategoriesPanelCollapsedTemplateProperty, value); }
        }

        public double CategoriesPandelDefaultWidth
        {
            get { return (double) GetValue(CategoriesPandelDefaultWidthProperty); }
            set { SetValue(CategoriesPandelDefaultWidthProperty, value); }
        }

        public string CategoriesPanelHeader
        {
            get { return (string) GetValue(CategoriesPanelHeaderProperty); }
            set { SetValue(CategoriesPanelHeaderProperty, value); }
        }

        public DataTemplate CategoriesPanelFooterTemplate
        {
            get { return (DataTemplate) GetValue(CategoriesPanelFooterTemplateProperty); }
            set { SetValue(CategoriesPanelFooterTemplateProperty, value); }
        }

        public object DetailsPanelHeader
        {
            get { return GetValue(DetailsPanelHeaderProperty); }
            set { SetValue(DetailsPanelHeaderProperty, value); }
        }

        public bool DifferentCompactDetailsPanelHeader
        {
            get { return (bool) GetValue(DifferentCompactDetailsPanelHeaderProperty); }
            set { SetValue(DifferentCompactDetailsPanelHeaderProperty, value); }
        }

        public object DetailsPanelHeaderCompact
        {
            get { return GetValue(DetailsPanelHeaderCompactProperty); }
            set { SetValue(DetailsPanelHeaderCompactProperty, value); }
        }

        public ControlTemplate DetailsPanelHeaderCompactControlTemplate
        {
            get { return (ControlTemplate) GetValue(DetailsPanelHeaderCompactControlTemplateProperty); }
            set { SetValue(DetailsPanelHeaderCompactControlTemplateProperty, value); }
        }

        public double DetailsCompactPanelDefaultHeight
        {
            get { return (double) GetValue(DetailsCompactPanelDefaultHeightProperty); }
            set { SetValue(DetailsCompactPanelDefaultHeightProperty, value); }
        }

        public double DetailsPandelDefaultWidth
        {
            get { return (double) GetValue(DetailsPandelDefaultWidthProperty); }
            set { SetValue(DetailsPandelDefaultWidthProperty, value); }
        }

        public bool DialogMode
        {
            get { return (bool) GetValue(DialogModeProperty); }
            set { SetValue(DialogModeProperty, value); }
        }

        public DataTemplate FiltersPanelFooterTemplate
        {
            get { return (DataTemplate) GetValue(FiltersPanelFooterTemplateProperty); }
            set { SetValue(FiltersPanelFooterTemplateProperty, value); }
        }

        public string ErrorText
        {
            get { return (string) GetValue(ErrorTextProperty); }
            set { SetValue(ErrorTextProperty, value); }
        }

        public DataTemplate FiltersPanelExpandedTemplate
        {
            get { return (DataTemplate) GetValue(FiltersPanelExpandedTemplateProperty); }
            set { SetValue(FiltersPanelExpandedTemplateProperty, value); }
        }

        public DataTemplate FiltersPanelCollapsedTemplate
        {
            get { return (DataTemplate) GetValue(FiltersPanelCollapsedTemplateProperty); }
            set { SetValue(FiltersPanelCollapsedTemplateProperty, value); }
        }

        public double FiltersPandelDefaultWidth
        {
            get { return (double) GetValue(FiltersPandelDefaultWidthProperty); }
            set { SetValue(FiltersPandelDefaultWidthProperty, value); }
        }

        public string FiltersPanelHeader
        {
            get { return (string) GetValue(FiltersPanelHeaderProperty); }
            set { SetValue(FiltersPanelHeaderProperty, value); }
        }

        /// <summary>
        /// Exposes a bool dependency property as text. The getter yields "True" or "False". The
        /// setter goes through Convert.ToBoolean, which accepts "true" or "false" in any letter
        /// case, maps null to false and throws FormatException for any other string.
        /// </summary>
        public string FiltersEnabled
        {
            get { return GetValue(FiltersEnabledProperty).ToString(); }
            set { SetValue(FiltersEnabledProperty, Convert.ToBoolean(value)); }
        }

        public bool FiltersExpanded
        {
            get { return (bool) GetValue(FiltersExpandedProperty); }
            set { SetValue(FiltersExpandedProperty, value); }
        }

        public DataTemplate MainGridTemplate
        {
            get { return (DataTemplate) GetValue(MainGridTemplateProperty); }
            set { SetValue(MainGridTemplateProperty, value); }
        }

        public DataTemplate MainGridFooterTemplate
        {
            get { return (DataTemplate) GetValue(MainGridFooterTemplateProperty); }
            set { SetValue(MainGridFooterTemplateProperty, value); }
        }

        public DataTemplate MainGridTeaserTemplate
        {
            get { return (DataTemplate) GetValue(MainGridTeaserTemplateProperty); }
            set { SetValue(MainGridTeaserTemplateProperty, value); }
        }

        /// <summary>
        /// Wraps the IsFiltersPopupOpen bool as text in the same way as FiltersEnabled, with the
        /// same Convert.ToBoolean rules on input.
        /// </summary>
        public string IsFiltersPopupOpen
        {
            get { return GetValue(IsFiltersPopupOpenProperty).ToString(); }
            set { SetValue(IsFiltersPopupOpenProperty, Convert.ToBoolean(value)); }
        }

        public DataTemplate SelectedComponentDetailsExpandedTemplate
        {
            get { return (DataTemplate) GetValue(SelectedComponentDetailsExpandedTemplateProperty); }
            set { SetValue(SelectedComponentDetailsExpandedTemplateProperty, value); }
        }

        public DataTemplate SelectedComponentDetailsCollapsedTemplate
        {
            get { return (DataTemplate) GetValue(SelectedComponentDetailsCollapsedTemplateProperty); }
            set { SetValue(SelectedComponentDetailsCollapsedTemplateProperty, value); }
        }

        public DataTemplate SelectedComponentDetailsExpandedCompactTemplate
        {
            get { return (DataTemplate) GetValue(SelectedComponentDetailsExpandedCompactTemplateProperty); }
            set { SetValue(SelectedComponentDetailsExpandedCompactTemplateProperty, value); }
        }

        public DataTemplate SelectedComponentDetailsCollapsedCompactTemplate
        {
            get { return (DataTemplate) GetValue(SelectedComponentDetailsCollapsedCompactTemplateProperty); }
            set { SetValue(SelectedComponentDetailsCollapsedCompactTemplateProperty, value); }
        }

        public DataTemplate SearchTextBoxFiltersPopupTemplate
        {
            get { return (DataTemplate) GetValue(SearchTextBoxFiltersPopupTemplateProperty); }
            set { SetValue(SearchTextBoxFiltersPopupTemplateProperty, value); }
        }

        public ICommand SearchTextBoxEnterCommand
        {
            get { return (ICommand) GetValue(SearchTextBoxEnterCommandProperty); }
            set { SetValue(SearchTextBoxEnterCommandProperty, value); }
        }

        public SearchModuleType SearchModule
        {
            get { return (SearchModuleType) GetValue(SearchModuleProperty); }
            set { SetValue(SearchModuleProperty, value); }
        }

        public string SearchTextBoxText
        {
            get { return (string) GetValue(SearchTextBoxTextProperty); }
            set { SetValue(SearchTextBoxTextProperty, value); }
        }

        public DataTemplate SearchPanelTemplate
        {
            get { return (DataTemplate) GetValue(SearchPanelTemplateProperty); }
            set { SetValue(SearchPanelTemplateProperty, value); }
        }

        public object RecentlyUsedItemsSource
        {
            get { return GetValue(RecentlyUsedItemsSourceProperty); }
            set { SetValue(RecentlyUsedItemsSourceProperty, value); }
        }

        public DataTemplate RecentlyUsedItemTemplate
        {
            get { return (DataTemplate) GetValue(RecentlyUsedItemTemplateProperty); }
            set { SetValue(RecentlyUsedItemTemplateProperty, value); }
        }

        public long? SearchResultsCount
        {
            get { return (long?) GetValue(SearchResultsCountProperty); }
            set { SetValue(SearchResultsCountProperty, value); }
        }

        public string SettingsViewName
        {
            get { return (string) GetValue(SettingsViewNameProperty); }
            set { SetValue(SettingsViewNameProperty, value); }
        }

        public DataTemplate SelectedCategoryAdditionalInfoTemplate
        {
            get { return (DataTemplate) GetValue(SelectedCategoryAdditionalInfoTemplateProperty); }
            set { SetValue(SelectedCategoryAdditionalInfoTemplateProperty, value); }
        }

        /// <summary>
        /// Width threshold for compact mode. Outside dialog mode, an ActualWidth of 799 gives
        /// compact mode, while 800 or more gives the full layout.
        /// </summary>
        private const double MinFullModeWidth = 800.0;

        /// <summary>
        /// Reapplies the details layout when availability changes, since it decides whether the
        /// Visible bit is set.
        /// </summary>
        private static void IsDetailsAvailablePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (BaseSearchersView)d;
            view.SetupCompactDetailsLayout();
        }

        public BaseSearchersView()
        {
            InitializeComponent();

            // Every resize re-evaluates compact mode and the details rows. No other handler reacts
            // to size.
            SizeChanged += SizeChangedHandler;
        }

        private void SizeChangedHandler(object sender, SizeChangedEventArgs e)
        {
            // Only width decides compact mode, so a height-only change skips the check. It still
            // reaches SetupCompactDetailsLayout, which returns early unless the state changed or a
            // hidden row needs collapsing.
            if (e.WidthChanged)
            {
                CheckForCompactMode();
            } 
            SetupCompactDetailsLayout();
        }

        /// <summary>
        /// Derives compact mode from DialogMode and width, writes it, and updates the details
        /// layout only when the mode actually flipped, because CompactModeEnabled is part of
        /// CompactDetailsPanelState.
        /// </summary>
        private void CheckForCompactMode()
        {
            var newCompactMode = !DialogMode && ActualWidth < MinFullModeWidth;
            // Compared before the assignment; afterwards both values would always be equal and the
            // relayout would never run.
            var updateDetailsLayout = newCompactMode != CompactModeEnabled;
            CompactModeEnabled = newCompactMode;
            if (updateDetailsLayout)
            {
                // Update details layout
                SetupCompactDetailsLayout();
            }
        }

        /// <summary>
        /// Runs on layout passes. In dialog mode the first pass collapses the filters and turns
        /// compact mode off, and dialogModeInitialized stops that from repeating. Assigning an
        /// unchanged SettingsViewName raises no property change, because dependency properties
        /// notify only on a different value.
        /// </summary>
        private void BaseSearchersView_OnLayoutUpdated(object sender, EventArgs e)
        {
            if (DialogMode && !dialogModeInitialized)
            {
                dialogModeInitialized = true;
                FiltersExpanded = false;
                CompactModeEnabled = false;
            }
            SettingsViewName = "BaseMarkupView" + (DialogMode ? "Dialog" : string.Empty);
        }

        /// <summary>
        /// Checking the button adds the Expanded bit, so the layout is recomputed from the new
        /// state.
        /// </summary>
        private void CompactDetailsExpandButton_OnChecked(object sender, RoutedEventArgs e)
        {
            SetupCompactDetailsLayout();
        }

        /// <summary>
        /// Heights at or below this value are rejected as remembered details heights, both after a
        /// splitter drag and when choosing the desired height.
        /// </summary>
        private double minCompactDetailsHeight = 30;

        /// <summary>
        /// Fallback star weight for the main row, used when the computed main height is not usable,
        /// for example while the root grid still has no actual height.
        /// </summary>
        private double GetDefaultMainRowHeight()
        {
            return 400;
        }

        /// <summary>
        /// Returns the remembered height when it is above minCompactDetailsHeight, and the default
        /// otherwise. With a saved 250 the result is 250. With 0 or 30 it is
        /// defaultCompactDetailsHeigt, which is 460 when DetailsCompactPanelDefaultHeight keeps its
        /// default.
        /// </summary>
        private double GetDesiredCompactDetailsHeight()
        {
            if (lastCompactDetailsHeight > minCompactDetailsHeight)
            {
                return lastCompactDetailsHeight;
            }
            return defaultCompactDetailsHeigt;
        }

        /// <summary>
        /// Captures the row height before SetupCompactDetailsLayout shrinks the row, so that a
        /// later expand can use it again. A zero height, as for a row that was never laid out,
        /// keeps the earlier value.
        /// </summary>
        private void CompactDetailsExpandButton_OnUnchecked(object sender, RoutedEventArgs e)
        {
            if (CompactDetailsRow.ActualHeight > 0)
            {
                lastCompactDetailsHeight = CompactDetailsRow.ActualHeight;
            }
            SetupCompactDetailsLayout();
        }

        /// <summary>
        /// Converts CompactDetailsPanelState into heights for MainRow, CompactDetailsSplitterRow
        /// and CompactDetailsRow. MainRow, and CompactDetailsRow when expanded, are star-sized, so
        /// the pixel amounts computed here act as proportions of the available space rather than
        /// exact sizes.
        /// </summary>
        private void SetupCompactDetailsLayout()
        {
            // The state is the same as last applied, so nothing is recomputed. The one exception:
            // a Hidden panel whose row still has height is collapsed again.
            if (lastCompactDetailsState == CompactDetailsPanelState)
            {
                if (CompactDetailsPanelState == CompactDetailsPanelStateEnum.Hidden && CompactDetailsRow.ActualHeight > 0)
                {
                    CompactDetailsSplitterRow.Height = new GridLength(0, GridUnitType.Pixel);
                     CompactDetailsRow.Height = new GridLength(0, GridUnitType.Pixel);
                    CompactDetailsRow.MinHeight = 0;
                    CompactDetailsSplitter.IsEnabled = false;
                }
                return;
            }
            // Recorded before the switch so that the next call with the same state takes the early
            // return.
            lastCompactDetailsState = CompactDetailsPanelState;

            switch (CompactDetailsPanelState)
            {
                // Expanded without Visible, for example a checked button after the view widens out
                // of compact mode, is laid out as Hidden. The button keeps its check state for
                // when the panel becomes visible again.
                case CompactDetailsPanelStateEnum.Hidden | CompactDetailsPanelStateEnum.Expanded:
                case CompactDetailsPanelStateEnum.Hidden:
                    // With the other two rows at zero, the single star row takes all the space,
                    // whatever weight it is given.
                    var newMainRowHeight = SearchRootGrid.ActualHeight;
                    MainRow.Height = new GridLength(newMainRowHeight, GridUnitType.Star);
                    CompactDetailsSplitterRow.Height = new GridLength(0, GridUnitType.Pixel);
                    CompactDetailsRow.Height = new GridLength(0, GridUnitType.Pixel);
                    CompactDetailsRow.MinHeight = 0;
                    CompactDetailsSplitter.IsEnabled = false;
                    break;

                // Collapsed but visible: only the expand button's border is shown, as a
                // fixed-height row under an 8-pixel splitter row whose splitter stays disabled.
                case CompactDetailsPanelStateEnum.Visible:
                    // Example: with a 600-high root grid and a border Height of 30, the main row
                    // gets weight 570 and the details row exactly 30 pixels. A result of 0 or less
                    // falls back to 400.
                    newMainRowHeight = SearchRootGrid.ActualHeight - CompactDetailsExpandButtonBorder.Height;
                    CompactDetailsSplitterRow.Height = new GridLength(8, GridUnitType.Pixel);
                    MainRow.Height = new GridLength((newMainRowHeight > 0) ? newMainRowHeight : GetDefaultMainRowHeight(),
                        GridUnitType.Star);
                    CompactDetailsRow.Height =
                        new GridLength(CompactDetailsExpandButtonBorder.Height, GridUnitType.Pixel);
                    CompactDetailsSplitter.IsEnabled = false;
                    break;

                // Expanded and visible: the main and details rows share the space by star weights,
                // and the splitter is enabled. Example: root 600, remembered height 200 and
                // splitter 8 give weights 392 and 200, so the rows split the space in that ratio.
                // A negative main weight falls back to 400.
                case CompactDetailsPanelStateEnum.Expanded | CompactDetailsPanelStateEnum.Visible:
                    newMainRowHeight = SearchRootGrid.ActualHeight - lastCompactDetailsHeight -
                                       CompactDetailsSplitterRow.ActualHeight;
                    CompactDetailsSplitterRow.Height = new GridLength(8, GridUnitType.Pixel);
                    MainRow.Height = new GridLength((newMainRowHeight >= 0) ? newMainRowHeight : GetDefaultMainRowHeight(),
                        GridUnitType.Star);
                    CompactDetailsRow.Height = new GridLength(GetDesiredCompactDetailsHeight(), GridUnitType.Star);
                    // The splitter cannot shrink the details row below the actual height of the
                    // expand button's border.
                    CompactDetailsRow.MinHeight = CompactDetailsExpandButtonBorder.ActualHeight;
                    CompactDetailsSplitter.IsEnabled = true;
                    break;
                default:
                    // Reached only for values outside the four flag combinations handled above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Recomputed from live values on every read. Example: compact mode on, details available
        /// and button unchecked give Visible. Compact mode off with the button checked gives
        /// Expanded alone, which is laid out as Hidden.
        /// </summary>
        private CompactDetailsPanelStateEnum CompactDetailsPanelState
        {
            get
            {
                var actualState = CompactDetailsPanelStateEnum.Hidden;
                if (CompactModeEnabled && IsDetailsAvailable)
                {
                    actualState |= CompactDetailsPanelStateEnum.Visible;
                }
                // A null IsChecked, the indeterminate state, counts as unchecked.
                if (CompactDetailsExpandButton.IsChecked.GetValueOrDefault())
                {
                    actualState |= CompactDetailsPanelStateEnum.Expanded;
                }
                return actualState;
            }
        }

        /// <summary>
        /// Saves the live grid height only while the panel is expanded and visible. In every other
        /// state it saves the last remembered height, so a collapsed or hidden panel does not
        /// overwrite the stored value with a smaller or zero height.
        /// </summary>
        private double GetCompactDetailsHeightToSave()
        {
            if ((CompactDetailsPanelState == (CompactDetailsPanelStateEnum.Expanded | CompactDetailsPanelStateEnum.Visible)))
            {
                return  CompactDetailsGrid.ActualHeight;
            }
            return lastCompactDetailsHeight;
        }

        /// <summary>
        /// Persists the details height. This relies on compactDetailsLayoutSettings having been
        /// created by the matching Loaded handler.
        /// </summary>
        private void CompactDetailsGrid_OnUnloaded(object sender, RoutedEventArgs e)
        {
            compactDetailsLayoutSettings.Height = GetCompactDetailsHeightToSave();
            compactDetailsLayoutSettings.Save();
        }

        private void CompactDetailsGrid_OnLoaded(object sender, RoutedEventArgs e)
        {
            LoadCompactDetailsLayoutSettings();
        }

        /// <summary>
        /// Keys the settings by "BaseMarkupView", the SearchModule name and the details grid's
        /// Name, so each module keeps its own height. It then resolves the default and remembered
        /// heights and applies the layout.
        /// </summary>
        private void LoadCompactDetailsLayoutSettings()
        {
            CompactDetailsLayoutSettingsArgs settingsArgs = new CompactDetailsLayoutSettingsArgs(
                "BaseMarkupView", SearchModule.ToString(), CompactDetailsGrid.Name);
            
            if (DetailsCompactPanelDefaultHeight > 1)
            {
                settingsArgs.DefaultHeight = DetailsCompactPanelDefaultHeight;
            }
            // Copied back from the arguments, so it holds either the view's property value or the
            // arguments' own default.
            defaultCompactDetailsHeigt = settingsArgs.DefaultHeight;
            compactDetailsLayoutSettings = new CompactDetailsLayoutSettings(settingsArgs);
            lastCompactDetailsHeight = compactDetailsLayoutSettings.Height;
            // Resetting to Hidden makes the next call lay out the rows from scratch, unless the
            // current state is also Hidden. In that case the early-return branch collapses the row
            // if it still has height.
            lastCompactDetailsState = CompactDetailsPanelStateEnum.Hidden;
            SetupCompactDetailsLayout();
        }

        /// <summary>
        /// Keeps a dragged height only if it lies strictly between minCompactDetailsHeight and the
        /// root grid's height. With a 600-high root, 250 is stored, while 20 or 600 are ignored.
        /// </summary>
        private void CompactDetailsSplitter_OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            var newCompactDetailsHeight = CompactDetailsGrid.ActualHeight;
            if (newCompactDetailsHeight > minCompactDetailsHeight && newCompactDetailsHeight < SearchRootGrid.ActualHeight)
            {
                lastCompactDetailsHeight = newCompactDetailsHeight;
            }
        }

        /// <summary>
        /// Resizes the hosting panel to the width last used in the other mode. This method does not
        /// set CompactModeEnabled; CheckForCompactMode updates it when the view's width actually
        /// changes.
        /// </summary>
        private void ToggleModeSwitch(object sender, RoutedEventArgs e)
        {
            // Offsets scale from 96 DPI and are truncated to int. At 96 DPI they are 3 and 4; at
            // 144 DPI, 3 * 144 / 96 = 4.5 becomes 4 and 4 * 144 / 96 gives 6.
            int SHADOW_OFFSET = (int)(3 * DpiHelper.DpiX / 96);
            int BOTTOM_OFFSET = (int)(4 * DpiHelper.DpiY / 96);

            // Remembers the width of the mode being left, so a later switch back can restore it.
            if (CompactModeEnabled)
                lastUsedCompactModeWidth = ActualWidth;
            else
                lastUsedNormalModeWidth = ActualWidth;

            // Resizing happens only when the view sits in a Windows Forms form that implements
            // IServerViewPanelControl and has a server view. Otherwise only the width is recorded.
            System.Windows.Forms.Form parentForm = this.FindWinFormsParentForm();

            if (parentForm != null)
            {
                IServerViewPanelControl hostPanelControl = parentForm as IServerViewPanelControl;
                if (hostPanelControl != null && hostPanelControl.ServerView != null)
                {
                    // The null-conditional call yields null when there is no client, and then
                    // nothing is resized.
                    IGUIManager guiManager = DXP.GlobalVars.Client?.GetGUIManager();
                    String viewName = hostPanelControl.ServerView.GetViewName();

                    if (guiManager != null)
                    {
                        // Picks the other mode's width: leaving full mode uses the last compact
                        // width or 795, and leaving compact mode uses the last normal width or
                        // 805. 795 is below MinFullModeWidth and 805 is not.
                        var width = (int)(!CompactModeEnabled ? lastUsedCompactModeWidth ?? 795 : lastUsedNormalModeWidth ?? 805);

                        // Resizable panels get both dimensions, using the current height plus
                        // BOTTOM_OFFSET. Other panels only get a docked width, with SHADOW_OFFSET
                        // added.
                        if (guiManager.CanResizePanel(viewName))
                        {
                            var height = (int)ActualHeight + BOTTOM_OFFSET;
                            guiManager.ResizePanel(viewName, width, height);
                        }
                        else
                        {
                            guiManager.SetPanelDockedWidth(viewName, width + SHADOW_OFFSET);// Add space for shadow
                        }
                    }
                }
            }
        }
    }
}

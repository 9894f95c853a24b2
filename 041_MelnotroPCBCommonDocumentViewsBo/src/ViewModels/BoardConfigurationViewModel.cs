/*
 * Mirrors one PCB server document's display settings for a layers-and-view-options panel: the
 * layers, layer sets, view configurations, system colors, object visibility and 3D layers, all as
 * bindable collections over a BoardConfigurationModel. Client notifications drive the lifecycle.
 * DocumentOpening initializes the model and fills every list, later layer, stack and visibility
 * notifications rebuild or refresh them, and DocumentBeforeClose saves section states and
 * unregisters. Most setters write through to the model and bracket the write with
 * ignoreUpdateLayerTabsNotification, or with Postpone/CommitBoardRefreshAndModify, so the echoed
 * notification triggers only a partial refresh. Child view models report back over a private
 * Messenger, and keystrokes go through two key-to-action maps built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

using Melnotro.Controls.Wpf;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Edp.Interfaces.DataHelpers;
using Melnotro.Pcb.Common;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.Messages;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces;
using Melnotro.Views.Common;

using DevExpress.Mvvm;


using RT_ClientServerInterface;
using RT_PCB;

using xPCBTypes;

using PCBNotifications;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
	/// <summary>
	/// Acts as a client notification handler for document and system events and as a server view
	/// handler for the PCB and view codes listed in GetRegisteredViewNotificationCodes; both paths
	/// funnel into the same refresh methods.
	/// </summary>
	public sealed class BoardConfigurationViewModel : ViewModelBase, INotificationHandler, IServerViewNotificationHandler, IFilterableNotificationHandlers, IDisposable
	{
		/// <summary>
		/// Process names and parameter strings passed to IProcessLauncher.SendMessage by
		/// NavigateToSettings and OpenVisibilityAdvancedSettings.
		/// </summary>
		private const string SetupPreferenceCommand = "Client:SetupPreferences";
		private const string OpenVisibilityPanelCommand = "PCB:DocumentPreferences";
		private const string OpenVisibilityPanelCommandParams = " Tab = Transparency";
		private const string SetupPreferenceCommandParams = "Server=PCB|PageName = BoardInsightDisplay";
		private const string ViewOptionsSectionName = "ViewOptions";
		private const string PanelOptionsName = "Layers And Colors Panel";
		/// <summary>
		/// Serves both as the option name under which the expanded-section map is persisted and as
		/// the property name raised after the AreSectionsExpanded dictionary is mutated by a
		/// hotkey.
		/// </summary>
		private const string AreSectionsExplainedOptionName = "AreSectionsExpanded";
		/// <summary>
		/// Internal client option that picks the layer sort order; when it reads
		/// LegacyLayerSortingMode (2), GetLayerComparer returns null instead of the alphanumeric
		/// comparer.
		/// </summary>
		private const string LayerSortKey = "PCB.LayersSorting";
		private const int LegacyLayerSortingMode = 2;
		private const string ServerOptionsName = "AdvPCB";
		/// <summary>
		/// Upper bound for mechanical layer numbers; every validator here accepts the closed range
		/// 1 to 1024.
		/// </summary>
		private const int MaxMechanicalLayerNumber = 1024;
		/// <summary>
		/// Mask, dim and highlight factors are shown inverted against this: the panel shows 100
		/// minus the model value.
		/// </summary>
		private const int PercentValue = 100;
		/// <summary>
		/// The 3D thickness slider runs 0 to 256 on a logarithmic scale that covers thickness
		/// factors 1 to 100; see ThreeDBoardThicknessFactor.
		/// </summary>
		private const double ThreeDBoardThicknessSliderMaximum = 256d;
		private const double MaxThreeDBoardThicknessFactor = 100d;

		/// <summary>
		/// Codes compared against IPCBNotification.GetCode in ReceiveNotification, after the
		/// board's file name has been matched.
		/// </summary>
		private const int PcbViewFromBottomChangedNotification = 0;
		private const int PcbActiveLayerChangedNotification = 1;
		private const int PcbSingleLayerModeChangedNotification = 2;

		/// <summary>
		/// Codes compared against IViewNotification.GetCode; the set is also returned by
		/// GetRegisteredViewNotificationCodes, so a new code needs an entry both there and in the
		/// switch.
		/// </summary>
		private const int ViewLayersChangedNotification = 4;
		private const int ViewLayerStackChangedNotification = 23;
		private const int ViewVisibilityChangedNotification = 24;
		private const int ViewMechanicalLayersChangedNotification = 42;
		private const int ViewVisibilityToBeDestroyedNotification = 53;
		private const int ViewConfigurationChangedNotification = 56;
		private const int ViewCurrentLayerSetChangedNotification = 63;
		private const int ViewShowNetColorVisibilityNotification = 75;
		private const int ViewBoardRecalculateResultNotification = 77;
		private const int ViewShowObjectVisibilityChangedNotification = 79;

		private readonly BoardConfigurationModel model;
		private readonly AlphaNumericComparator comparator = new AlphaNumericComparator();
		/// <summary>
		/// Private channel shared with every child view model built here; child visibility and
		/// property changes and postpone/commit requests arrive through it, not through the client.
		/// </summary>
		private readonly IMessenger messenger = new Messenger();
		private readonly IPcbHelperService pcbHelperService = new Melnotro.Edp.Classes.DataHelpers.PcbHelperService();
		/// <summary>
		/// Full mechanical kind lookup; availableMechLayerKinds is a filtered subset that is
		/// refilled in place, so the editors and bindings holding it keep one instance.
		/// </summary>
		private readonly ObservableCollection<MechanicalLayerKindLookupItem> allMechLayerKinds;
		private readonly ObservableCollectionEx<MechanicalLayerKindLookupItem> availableMechLayerKinds = new ObservableCollectionEx<MechanicalLayerKindLookupItem>();

		private readonly ObservableCollection<LayerPairKindLookupItem> allLayerPairKinds;

		private readonly ObservableCollectionEx<LayerPairKindLookupItem> availableLayerPairKinds = new ObservableCollectionEx<LayerPairKindLookupItem>();

		/// <summary>
		/// Visibility snapshots keyed by group name ("AllLayers", "SignalAndPlaneLayers",
		/// "ComponentLayers", "ComponentLayersTop", "ComponentLayersBottom", "MechanicalLayers",
		/// "OtherLayers"), used by the group toggle setters to restore a mixed state.
		/// </summary>
		private readonly Dictionary<string, List<LayerModelState>> layerGroupsStates = new Dictionary<string, List<LayerModelState>>();
		/// <summary>
		/// Same kind of snapshot for object visibility rows, matched by row name rather than model
		/// id.
		/// </summary>
		private readonly List<ObjectVisibilityState> objectVisibilityStates = new List<ObjectVisibilityState>();
		private string filterText;

		/// <summary>
		/// When set, a ViewVisibilityChanged notification refreshes only the tab layer list and
		/// layer statuses instead of running the full Update; setters raise it around model writes
		/// that echo back.
		/// </summary>
		private bool ignoreUpdateLayerTabsNotification;
		/// <summary>
		/// Set by the CurrentLayerSet setter so the echoed current-layer-set notification only
		/// updates statuses and UpdateLayersetsAndStackLayers keeps the existing LayerSets
		/// instances.
		/// </summary>
		private bool ignoreLayerSetChangedNotification;
		/// <summary>
		/// ignoreUpdateLayersNotification and isBatchUpdate both stop layer, stack and mechanical
		/// change notifications from running Update while add, delete or batch operations are in
		/// progress.
		/// </summary>
		private bool ignoreUpdateLayersNotification;
		private bool isBatchUpdate;
		private ICommand navigateToSettingsCommand;
		private Dictionary<Key, Func<object>> layersAndColorsActionMap;
		private Dictionary<Key, Action> viewOptionsActionMap;
		private bool isViewOptionsTabActive;
		private ViewConfigurationViewModel currentConfiguration;
		private ICommand createConfigurationCommand;
		private ICommand saveConfigurationCommand;
		private ICommand deleteConfigurationCommand;
		private ICommand processKeyEventsCommand;
		private ICommand deleteLayerSetCommand;
		private ICommand createLayerSetCommand;
		private ICommand saveLayerSetCommand;
		private ICommand addLayerPairCommand;
		private ICommand deleteLayerPairCommand;
		private ICommand addMechanicalLayerCommand;
		private ICommand deleteMechanicalLayerCommand;
		private ICommand allLayersOnCommand;
		private ICommand allLayersOffCommand;
		private ICommand allUsedLayersOnCommand;
		private ICommand showLayerStackManagerCommand;
		private ICommand importLayerSetCommand;
		private ICommand exportLayerSetCommand;
		private LayerSetViewModel currentLayerSet;
		private ICommand validateShortNameCommand;
		private ICommand allUsedSignalLayersOnCommand;
		private ICommand allUsedComponentLayersOnCommand;
		private ICommand allUsedComponentGroupsLayersOnCommand;
		private ICommand allUsedMechanicalLayersOnCommand;
		private ICommand allUsedOtherLayersOnCommand;
		private object focusedLayer;
		private ICommand deleteLayerCommand;
		private ICommand editLayerCommand;
		private ICommand toggleLayerCommand;
		private ICommand layerHotKeyCommand;
		private ICommand openVisibilityAdvancedSettingsCommand;
		private ICommand objectVisibilityHotKeyCommand;
		private ICommand objectVisibilityIncreaseCommand;
		private ICommand objectVisibilityDecreaseCommand;

		/// <summary>
		/// Default expansion per panel section, overwritten from server options in
		/// LoadSectionStates; the "ObjectVisibility" and "Layers" keys are indexed directly by
		/// hotkey handlers, so renaming them would make those lookups throw.
		/// </summary>
		public Dictionary<string, bool> AreSectionsExpanded { get; } = new Dictionary<string, bool>
		{
			{ "GeneralSettings",       true  },
			{ "Layers",                true  },
			{ "SystemColors",          false },
			{ "ObjectVisibility",      true  },
			{ "3DSettings",            true  },
			{ "MaskAndDimSettings",    true  },
			{ "AdditionalOptions",     true  }
		};

		private bool isLayersAndColorsTabActive = true;

		/// <summary>
		/// Resolved through the view model's service container on every access; each can be null
		/// when the view has not registered it, which is why several callers use ?.
		/// </summary>
		private ICancelable GridPanelsService => GetService<ICancelable>();
		private ILayerListService LayerListService => GetService<ILayerListService>();
		private IObjectVisibilityListService ObjectVisibilityListService => GetService<IObjectVisibilityListService>();
		private ILayerEditorService LayerEditorService => GetService<ILayerEditorService>();

		public RangeObservableCollection<ViewConfigurationViewModel> Configurations { get; } = new RangeObservableCollection<ViewConfigurationViewModel>();

		public RangeObservableCollection<LayerSetViewModel> LayerSets { get; } = new RangeObservableCollection<LayerSetViewModel>();

		/// <summary>
		/// Filled once in Init with four adapters wrapping the live layer collections; the S, C, M
		/// and O hotkeys use First on it, so they need Init to have run.
		/// </summary>
		public List<ILayerCollectionTreeItem> LayerCollections { get; } = new List<ILayerCollectionTreeItem>();
		public RangeObservableCollection<LayerViewModel> Layers { get; } = new RangeObservableCollection<LayerViewModel>();

		public RangeObservableCollection<SignalAndPlaneLayerViewModel> SignalAndPlaneLayers { get; } = new RangeObservableCollection<SignalAndPlaneLayerViewModel>();

		public RangeObservableCollection<ComponentLayerViewModel> ComponentLayers { get; } = new RangeObservableCollection<ComponentLayerViewModel>();

		public RangeObservableCollection<MechanicalLayerViewModel> MechanicalLayers { get; } = new RangeObservableCollection<MechanicalLayerViewModel>();

		public RangeObservableCollection<OtherLayerViewModel> OtherLayers { get; } = new RangeObservableCollection<OtherLayerViewModel>();

		public ObservableCollection<SystemColorViewModel> SystemColors { get; } = new ObservableCollection<SystemColorViewModel>();

		public ObservableCollection<ObjectVisibilityViewModel> ObjectsVisibility { get; } = new ObservableCollection<ObjectVisibilityViewModel>();

		public ObservableCollection<ThreeDLayerViewModel> ThreeDLayers { get; } = new ObservableCollection<ThreeDLayerViewModel>();

		/// <summary>
		/// Only wires up the model, key maps and message handlers; the collections stay empty until
		/// the client sends DocumentOpening for this document.
		/// </summary>
		public BoardConfigurationViewModel(DXP.ServerDocumentReference documentReference)
		{
			model = new BoardConfigurationModel(documentReference);
			RegisterKeyActions();
			// Lets a child view model raise or drop the partial-refresh flag around its own model
			// writes.
			this.messenger.Register<IgnoreUpdateLayersNotificationMessage>(this, message => ignoreUpdateLayerTabsNotification = message.State);
			this.messenger.Register<PostponeBoardRefreshAndModifyMessage>(this, OnPostponeBoardRefreshAndModify);
			this.messenger.Register<VisibilityChangedMessage>(this, OnVisibilityChanged);
			this.messenger.Register<ObjectPropertyChangedMessage>(this, OnPropertyChanged);
			// Registers for client notifications; DocumentBeforeClose is the matching place that
			// unregisters.
			DXP.GlobalVars.Client.RegisterNotificationHandler(this);
			// PairState marks each kind as standalone (Single) or as one side of a pair;
			// UpdateAvailableMechLayerKinds offers only the Single kinds for standalone mechanical
			// layers.
			allMechLayerKinds = new ObservableCollection<MechanicalLayerKindLookupItem>()
			{
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_Unknown, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_Unknown), PairState = LayerPairState.Single },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_AssemblyTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_AssemblyTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_AssemblyBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_AssemblyBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_AssemblyNotes, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_AssemblyNotes), PairState = LayerPairState.Single },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_Board, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_Board), PairState = LayerPairState.Single },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_CoatingTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_CoatingTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_CoatingBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_CoatingBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_ComponentCenterTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_ComponentCenterTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_ComponentCenterBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_ComponentCenterBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_ComponentOutlineTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_ComponentOutlineTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_ComponentOutlineBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_ComponentOutlineBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_CourtyardTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_CourtyardTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_CourtyardBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_CourtyardBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_DesignatorTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_DesignatorTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_DesignatorBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_DesignatorBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_Dimensions, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_Dimensions), PairState = LayerPairState.Single },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_DimensionsTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_DimensionsTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_DimensionsBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_DimensionsBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_FabNotes, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_FabNotes), PairState = LayerPairState.Single },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_GlueTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_GlueTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_GlueBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_GlueBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_GoldTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_GoldTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_GoldBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_GoldBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_ValueTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_ValueTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_ValueBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_ValueBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_VCut, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_VCut), PairState = LayerPairState.Single },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_3DBodyTop, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_3DBodyTop), PairState = LayerPairState.Top },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_3DBodyBottom, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_3DBodyBottom), PairState = LayerPairState.Bottom },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_RouteToolPath, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_RouteToolPath), PairState = LayerPairState.Single },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_Sheet, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_Sheet), PairState = LayerPairState.Single },
				new MechanicalLayerKindLookupItem { LayerKind = TMechanicalLayerKind.eMechanicalLayer_BoardShape, LayerKindName = LayerKindHelper.GetMechanicalLayerKindDescription(TMechanicalLayerKind.eMechanicalLayer_BoardShape), PairState = LayerPairState.Single }
			};

			// Pair kinds offered in the pair editor; carbon, paste mask and dimension drawing
			// layers are later removed unless additional layers are enabled and the board is not a
			// library.
			allLayerPairKinds = new ObservableCollection<LayerPairKindLookupItem>()
			{
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairUnknown, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairUnknown, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairAssembly, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairAssembly, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairCoating, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairCoating, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairComponentCenter, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairComponentCenter, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairComponentOutline, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairComponentOutline, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairCourtyard, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairCourtyard, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairDesignator, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairDesignator, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairDimensions, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairDimensions, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairGlue, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairGlue, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairGold, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairGold, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairValue, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairValue, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePair3DBody, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePair3DBody, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairCarbon, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairCarbon, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairDimensionDrawingLayers, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairDimensionDrawingLayers, false) },
				new LayerPairKindLookupItem { PairKind = TMechanicalLayerPairKind.ePairPasteMask, PairKindName = LayerKindHelper.GetLayerPairKindDescription(TMechanicalLayerPairKind.ePairPasteMask, false) }
			};
		}

		public IEnumerable<MechanicalLayerKindLookupItem> AllMechLayerKinds => allMechLayerKinds;

		/// <summary>
		/// Recomputed on every read, skipping the focused mechanical layer so that its current kind
		/// stays in the list.
		/// </summary>
		public ObservableCollectionEx<MechanicalLayerKindLookupItem> AvailableMechLayerKinds
		{
			get
			{
				var skipLayer = FocusedLayer as MechanicalLayerViewModel;
				UpdateAvailableMechLayerKinds(skipLayer);
				return availableMechLayerKinds;
			}
		}

		/// <summary>
		/// Keeps only Single kinds, and of those Unknown always, the skip layer's own kind, and any
		/// kind no mechanical layer already has. For example, if one layer has the Board kind,
		/// Board is dropped unless that layer is skipLayer; Top and Bottom kinds never appear.
		/// </summary>
		public void UpdateAvailableMechLayerKinds(MechanicalLayerViewModel skipLayer = null)
		{
			// Change events are suppressed while the shared list is cleared and refilled.
			using (availableMechLayerKinds.DeclareSuppressChangeEventsBlock())
			{
				availableMechLayerKinds.Clear();
				availableMechLayerKinds.AddRange(allMechLayerKinds.Where(x =>
				{
					if (x.PairState == LayerPairState.Single)
					{
						return x.LayerKind == TMechanicalLayerKind.eMechanicalLayer_Unknown ||
							   (skipLayer != null && x.LayerKind == skipLayer.MechLayerKind) ||
							   !MechanicalLayers.Any(y => y.MechLayerKind == x.LayerKind);
					}

					return false;
				}));
			}
		}

		public BoardConfigurationModel GetConfigurationModel()
		{
			return model;
		}

		public IEnumerable<LayerPairKindLookupItem> AllLayerPairKinds => allLayerPairKinds;

		/// <summary>
		/// Recomputed on every read, skipping the focused component pair so its own kind stays
		/// selectable.
		/// </summary>
		public ObservableCollectionEx<LayerPairKindLookupItem> AvailableLayerPairKinds
		{
			get
			{
				var skipLayer = FocusedLayer as ComponentLayerViewModel;
				UpdateAvailableLayerPairKinds(skipLayer);
				return availableLayerPairKinds;
			}
		}

		/// <summary>
		/// Each pair kind may be used once per panel: Unknown is always offered, the skip pair's
		/// kind is offered, and other kinds only if no component pair has them yet.
		/// </summary>
		public void UpdateAvailableLayerPairKinds(ComponentLayerViewModel skipLayer = null)
		{
			using (availableLayerPairKinds.DeclareSuppressChangeEventsBlock())
			{
				// A copy is filtered so the full lookup list is never modified.
				var source = allLayerPairKinds.ToList();
				if (!OptionsHelper.UseAdditionalLayers || model.Board.IsLibrary)
				{
					source.RemoveAll(x => x.PairKind == TMechanicalLayerPairKind.ePairCarbon || x.PairKind == TMechanicalLayerPairKind.ePairPasteMask
										  || x.PairKind == TMechanicalLayerPairKind.ePairDimensionDrawingLayers);
				}

				availableLayerPairKinds.Clear();
				availableLayerPairKinds.AddRange(source.Where(x => x.PairKind == TMechanicalLayerPairKind.ePairUnknown ||
																   (skipLayer != null && x.PairKind == skipLayer.PairKind) ||
																   !ComponentLayers.Any(y => y.PairKind == x.PairKind)));
			}
		}

		private void RegisterKeyActions()
		{
			layersAndColorsActionMap = new Dictionary<Key, Func<object>>();
			RegisterLayersAndColorsActions(layersAndColorsActionMap);

			viewOptionsActionMap = new Dictionary<Key, Action>();
			RegisterViewOptionsActions(viewOptionsActionMap);
		}

		/// <summary>
		/// F, D and H put every object row to full, draft or hidden and expand the ObjectVisibility
		/// section; Shift+Z toggles 3D bodies and does nothing without Shift.
		/// </summary>
		private void RegisterViewOptionsActions(Dictionary<Key, Action> actionMaps)
		{
			Action expandSection = () =>
			{
				if (!AreSectionsExpanded["ObjectVisibility"])
				{
					AreSectionsExpanded["ObjectVisibility"] = true;
					// Mutating a dictionary entry raises nothing, so the property name is raised
					// by hand for bindings to re-read the section flags.
					RaisePropertiesChanged(AreSectionsExplainedOptionName);
				}
			};

			actionMaps.Add(Key.F, () =>
			{
				AllObjectVisibility.SetToFull();
				expandSection.Invoke();
			});

			actionMaps.Add(Key.D, () =>
			{
				AllObjectVisibility.SetToDraft();
				expandSection.Invoke();
			});

			actionMaps.Add(Key.H, () =>
			{
				AllObjectVisibility.SetToHidden();
				expandSection.Invoke();
			});

			actionMaps.Add(Key.Z, () =>
			{
				if (Keyboard.Modifiers == ModifierKeys.Shift)
				{
					model.IsShow3DBodies = !model.IsShow3DBodies;
					RaisePropertiesChanged("Show3DBody");
				}
			});
		}

		/// <summary>
		/// S, C, M and O return a collection adapter, T and B the first and last signal layer, and
		/// digits 1 to 9 the nth signal layer. D3 gives Skip(2), the third layer; with only two
		/// signal layers it returns null and the key is left unhandled.
		/// </summary>
		private void RegisterLayersAndColorsActions(Dictionary<Key, Func<object>> actionMaps)
		{
			actionMaps.Add(Key.S, () => LayerCollections.First(lc => lc is SignalLayerCollectionTreeAdapter));
			actionMaps.Add(Key.C, () => LayerCollections.First(lc => lc is ComponentLayerSourceCollectionTreeAdapter));
			actionMaps.Add(Key.M, () => LayerCollections.First(lc => lc is MechanicalLayerCollectionTreeAdapter));
			actionMaps.Add(Key.O, () => LayerCollections.First(lc => lc is OtherLayerCollectionTreeAdapter));
			actionMaps.Add(Key.T, () => SignalAndPlaneLayers.First());
			actionMaps.Add(Key.B, () => SignalAndPlaneLayers.Last());
			for (int i = (int)Key.D1; i <= (int)Key.D9; i++)
			{
				// The for-loop variable is one shared variable, so it is copied to give each
				// lambda its own key value.
				int key = i;
				actionMaps.Add((Key)i, () =>
				{
					int value = key - (int)Key.D1;
					return SignalAndPlaneLayers.Skip(value).FirstOrDefault();
				});
			}
		}

		/// <summary>
		/// True only once the model is initialized and the current view's owner document has this
		/// model's file name; == makes this comparison case-sensitive, unlike the notification
		/// filters.
		/// </summary>
		private bool IsActiveView => model.IsInitialized && model.FileName == DXP.GlobalVars.Client.GetCurrentView()?.GetOwnerDocument()?.GetFileName();

		/// <summary>
		/// Handles client-level notifications: a typed notification with code 3 refreshes the
		/// single layer mode properties, document notifications for this file drive open, activate
		/// and close, and a system notification with code 3 triggers a full refresh once
		/// initialized.
		/// </summary>
		public void HandleNotification([In, MarshalAs(UnmanagedType.Interface)] INotification argNotification)
		{
			if (argNotification is ITypedNotification && (argNotification as ITypedNotification).GetNotificationCode() == 3)
			{
				RaisePropertiesChanged("SingleLayerMode", "IsSingleLayerMode", "CurrentSingleLayerMode", "IsSingleModeAvailable");
			}

			if (argNotification is IDocumentNotification)
			{
				var documentNotification = argNotification as IDocumentNotification;
				var serverDocument = documentNotification.GetServerDocument();
				// Other documents' notifications are ignored; the file name match is
				// case-insensitive.
				if (serverDocument == null || !string.Equals(model.FileName, serverDocument.GetFileName(), StringComparison.OrdinalIgnoreCase))
					return;

				switch ((DocumentNotificationCodeEnum)documentNotification.GetCode())
				{
					default:
						break;
					// model.OnInit runs first because Init and the fill methods read from the
					// model; InitSystemColors, InitObjectsVisibility and InitThreeDLayers append
					// without clearing, so this branch is meant to run once per view model.
					case DocumentNotificationCodeEnum.DocumentOpening:
						model.OnInit(serverDocument);
						Init();
						UpdateLayersetsAndStackLayers();
						UpdateTabLayers();
						InitSystemColors();
						InitObjectsVisibility();
						InitThreeDLayers();
						break;
					case DocumentNotificationCodeEnum.DocumentActivating:
						model.OnActivating(serverDocument);
						UpdateSystemColors();
						RaisePropertyChanged("GridColor");
						break;
					// Section states are saved while still registered, then the handler
					// unregisters from the client.
					case DocumentNotificationCodeEnum.DocumentBeforeClose:
						SaveSectionStates();
						DXP.GlobalVars.Client.UnregisterNotificationHandler(this);
						break;
				}
				return;
			}

			if (argNotification is ISystemNotification)
			{
				var code = (argNotification as ISystemNotification).GetCode();
				if (code == 3)
				{
					// Before DocumentOpening has initialized the model there is nothing to
					// refresh.
					if (!model.IsInitialized)
						return;
					Update();
					UpdateConfigurations();
				}
			}
		}

		/// <summary>
		/// Declares which view notification codes this handler wants; must list every view code
		/// handled in ReceiveNotification.
		/// </summary>
		public int[] GetRegisteredViewNotificationCodes()
		{
			return new[]
			{
				ViewLayersChangedNotification,
				ViewMechanicalLayersChangedNotification,
				ViewLayerStackChangedNotification,
				ViewConfigurationChangedNotification,
				ViewCurrentLayerSetChangedNotification,
				ViewVisibilityChangedNotification,
				ViewVisibilityToBeDestroyedNotification,
				ViewShowNetColorVisibilityNotification,
				ViewShowObjectVisibilityChangedNotification,
				ViewBoardRecalculateResultNotification
			};
		}

		/// <summary>
		/// Dispatches server view notifications; the PCB branch returns after matching the board
		/// file, while the view branch falls through to the interactive process check below.
		/// </summary>
		void IServerViewNotificationHandler.ReceiveNotification(INotification notification)
		{
			if (!model.IsInitialized)
				return;

			if (notification is IPCBNotification)
			{
				var typedNotification = notification as IPCBNotification;
				var board = typedNotification.GetBoard();
				if (board == null || !string.Equals(model.FileName, board.GetState_FileName(), StringComparison.OrdinalIgnoreCase))
					return;
				switch (typedNotification.GetCode())
				{
					default:
						return;
					case PcbActiveLayerChangedNotification:
						RaisePropertyChanged("ActiveLayer");
						break;
					case PcbSingleLayerModeChangedNotification:
						RaisePropertiesChanged("SingleLayerMode", "IsSingleLayerMode", "CurrentSingleLayerMode", "IsSingleModeAvailable");
						break;
					case PcbViewFromBottomChangedNotification:
						RaisePropertyChanged("IsViewFromBottom");
						break;
				}
				return;
			}

			if (notification is IViewNotification)
			{
				switch ((notification as IViewNotification).GetCode())
				{
					case ViewLayersChangedNotification:
					case ViewLayerStackChangedNotification:
					case ViewMechanicalLayersChangedNotification:
						// Skipped while add, delete or batch operations run; those operations call
						// Update themselves in their finally blocks.
						if (ignoreUpdateLayersNotification || isBatchUpdate)
							return;
						Update();
						break;
					case ViewConfigurationChangedNotification:
						UpdateCurrentConfiguration();
						UpdateCurrentVisibility();
						RaisePropertiesChanged("ViewMode", "Is3DMode", "ThreeDProjectionMode", "ObjectsVisibility");
						RaisePropertiesChanged("SingleLayerMode", "IsSingleLayerMode", "CurrentSingleLayerMode", "IsSingleModeAvailable");
						break;
					// An external layer set change selects the set at the board's current index;
					// one started by the CurrentLayerSet setter only refreshes layer statuses,
					// since the setter rebuilds the lists itself.
					case ViewCurrentLayerSetChangedNotification:
						if (!ignoreLayerSetChangedNotification)
						{
							int currentSetIndex = model.Board.LayerSetManager.GetCurrentLayerSetId();
							// ElementAtOrDefault returns null for an index past the end, and the
							// current selection is then kept.
							LayerSetViewModel newLayerSet = LayerSets.ElementAtOrDefault(currentSetIndex);
							if (newLayerSet == null)
								break;
							currentLayerSet = newLayerSet;
							RaisePropertyChanged("CurrentLayerSet");
						}
						else
							UpdateStatus();
						break;
					case ViewVisibilityChangedNotification:
						// During a postponed commit or a setter write only the tab list and
						// statuses are refreshed; otherwise every section is rebuilt.
						if (ignoreUpdateLayerTabsNotification)
						{
							UpdateTabLayers();
							UpdateStatus();
						}
						else
							Update();
						break;
					case ViewVisibilityToBeDestroyedNotification:
						// Drops the model state and the layer and layer set lists; system colors,
						// object visibility, 3D layers and LayerCollections are left as they are.
						Clear();
						break;
					case ViewShowNetColorVisibilityNotification:
						RaisePropertyChanged("IsNetColorOverride");
						break;
					case ViewShowObjectVisibilityChangedNotification:
						RaisePropertyChanged("Show3DBody");
						break;
					case ViewBoardRecalculateResultNotification:
						RaisePropertyChanged("GridColor");
						break;
				}
			}

			if (notification is EDP.Common.Notifications.IADInteractiveProcessNotification)
			{
				UpdateStatus();
			}
		}

		/// <summary>
		/// Resets every object visibility row except the aggregate row, whose state follows from
		/// the others.
		/// </summary>
		private void UpdateCurrentVisibility()
		{
			foreach (var visibility in ObjectsVisibility.Where(x => x.GetType() != typeof(AllObjectsVisibilityViewModel)))
			{
				visibility.ResetState();
			}
		}

		/// <summary>
		/// Re-reads state into the existing layer view models without recreating them, so selection
		/// and focus survive.
		/// </summary>
		private void UpdateStatus()
		{
			foreach (var layer in SignalAndPlaneLayers)
			{
				layer.Update();
			}

			foreach (var component in ComponentLayers)
			{
				component.Update();
			}

			foreach (var mech in MechanicalLayers)
			{
				mech.Update();
			}

			foreach (var other in OtherLayers)
			{
				other.Update();
			}
		}

		private void Clear()
		{
			model.Clear();
			Layers.Clear();
			LayerSets.Clear();
			OtherLayers.Clear();
			MechanicalLayers.Clear();
			ComponentLayers.Clear();
			SignalAndPlaneLayers.Clear();
		}

		/// <summary>
		/// Full refresh of every section: the layer lists are rebuilt and the other sections
		/// re-read their models and raise change notifications.
		/// </summary>
		private void Update()
		{
			UpdateTabLayers();
			UpdateLayersetsAndStackLayers();
			UpdateSystemColors();
			UpdateObjectsVisibility();
			Updated3DSettings();
			UpdateMaskAndDimSettings();
			UpdateAdditionalOptions();
		}

		/// <summary>
		/// The adapters wrap the live collections, so later ClearAndAddRange refills show up in the
		/// tree without new adapters; AddRange appends, so a second call would duplicate them.
		/// </summary>
		private void Init()
		{
			LoadSectionStates();
			UpdateConfigurations();
			LayerCollections.AddRange(new ILayerCollectionTreeItem[]
			{
				new SignalLayerCollectionTreeAdapter(SignalAndPlaneLayers),
				new ComponentLayerSourceCollectionTreeAdapter(this, ComponentLayers),
				new MechanicalLayerCollectionTreeAdapter(MechanicalLayers),
				new OtherLayerCollectionTreeAdapter(OtherLayers)
			});
		}

		private void LoadSectionStates()
		{
			// A missing option yields null, which OptionsHelper.FromOptionsString receives as it
			// is.
			var str = DXP.Utils.ServerOptionsReader(ServerOptionsName).ReadString(PanelOptionsName, AreSectionsExplainedOptionName, null);
			OptionsHelper.FromOptionsString(AreSectionsExpanded, str);
		}

		private void SaveSectionStates()
		{
			var options = DXP.Utils.ServerOptionsWriter(ServerOptionsName);
			var str = OptionsHelper.ToOptionsString(AreSectionsExpanded);
			options.WriteString(PanelOptionsName, AreSectionsExplainedOptionName, str);
		}

		/// <summary>
		/// Bulk visibility changes are bracketed by this and CommitBoardRefreshAndModify so the
		/// board takes many layer changes in one refresh.
		/// </summary>
		internal void PostponeBoardRefreshAndModify()
		{
			model.Board.PostponeRefreshAndModify();
		}

		/// <summary>
		/// The flag is held during the commit so the visibility notification it produces runs only
		/// the partial refresh, not a full Update that would recreate every layer view model.
		/// </summary>
		internal void CommitBoardRefreshAndModify()
		{
			ignoreUpdateLayerTabsNotification = true;
			model.Board.CommitRefreshAndModify();
			ignoreUpdateLayerTabsNotification = false;
		}

		/// <summary>
		/// True postpones and false commits; children must send them in matching pairs or the board
		/// stays postponed.
		/// </summary>
		private void OnPostponeBoardRefreshAndModify(PostponeBoardRefreshAndModifyMessage message)
		{
			if (message.State)
			{
				PostponeBoardRefreshAndModify();
			}
			else
			{
				CommitBoardRefreshAndModify();
			}
		}

		/// <summary>
		/// Recomputes only the aggregate properties of the group the changed child belongs to, then
		/// the overall flag and the current layer set's modified state.
		/// </summary>
		private void OnVisibilityChanged(VisibilityChangedMessage message)
		{
			if (message.ViewModel is ILayerViewModelBase)
			{
				if (message.ViewModel is SignalAndPlaneLayerViewModel)
				{
					RaisePropertiesChanged("AreAnySignalLayersVisible", "AreAllSignalLayersVisibilityDefined");
				}
				else if (message.ViewModel is TopLayerViewModel)
				{
					RaisePropertiesChanged("AreAnyComponentTopLayersVisible", "AreAnyComponentLayersVisible", "AreAllComponentLayersVisibilityDefined", "AreAllComponentTopLayersVisibilityDefined");
				}
				else if (message.ViewModel is BottomLayerViewModel)
				{
					RaisePropertiesChanged("AreAnyComponentBottomLayersVisible", "AreAnyComponentLayersVisible", "AreAllComponentLayersVisibilityDefined", "AreAllComponentBottomLayersVisibilityDefined");
				}
				else if (message.ViewModel is MechanicalLayerViewModel)
				{
					RaisePropertiesChanged("AreAnyMechanicalLayersVisible", "AreAllMechanicalLayersVisibilityDefined");
				}
				else if (message.ViewModel is OtherLayerViewModel)
				{
					RaisePropertiesChanged("AreAnyOtherLayersVisible", "AreAllOtherLayersVisibilityDefined");
				}

				RaisePropertyChanged("AreAllLayersVisibleDefined");
				CurrentLayerSet.RaiseIsModifiedChanged();
			}
			else if (message.ViewModel is SystemColorViewModel)
			{
				RaisePropertyChanged("AreAllSystemColorsVisible");
			}
		}

		/// <summary>
		/// Returns an error text or an empty string meaning valid; uniqueness ignores case, so
		/// "top" is rejected when "Top" exists. Passed to each LayerSetViewModel as its validator.
		/// </summary>
		private string ValidateLayersetName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return "Name cannot be empty";
			if (LayerSets.Any(ls => name.Equals(ls.Name, StringComparison.OrdinalIgnoreCase)))
				return "Name already exists";
			return string.Empty;
		}

		public bool IsViewOptionsTabActive
		{
			get
			{
				return isViewOptionsTabActive;
			}
			// Switching to this tab moves focus to the object list and restarts the search so the
			// filter applies to the new tab.
			set
			{
				if (value == isViewOptionsTabActive)
					return;
				isViewOptionsTabActive = value;
				RaisePropertyChanged("IsViewOptionsTabActive");
				ObjectVisibilityListService?.BringIntoFocus();

				if (value)
					RestartSearchCommand?.Execute(null);
			}
		}

		public bool IsLayersAndColorsTabActive
		{
			get
			{
				return isLayersAndColorsTabActive;
			}
			set
			{
				if (value == isLayersAndColorsTabActive)
					return;
				isLayersAndColorsTabActive = value;
				RaisePropertyChanged("IsLayersAndColorsTabActive");

				if (value)
					RestartSearchCommand?.Execute(null);
			}
		}

		/// <summary>
		/// "ViewOptions" in any case selects the view options tab, and any other name selects the
		/// layers tab.
		/// </summary>
		internal void ActivateTab(string sectionTabName)
		{
			if (ViewOptionsSectionName.Equals(sectionTabName, StringComparison.OrdinalIgnoreCase))
			{
				IsLayersAndColorsTabActive = false;
				IsViewOptionsTabActive = true;
			}
			else
			{
				IsLayersAndColorsTabActive = true;
				IsViewOptionsTabActive = false;
			}

			// Focus is queued at Render priority so the list of the newly shown tab exists before
			// focus is moved to it.
			System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke((Action)(SetFocusToMainListInCurrentTab), System.Windows.Threading.DispatcherPriority.Render);
		}

		internal void SetFocusToMainListInCurrentTab()
		{
			if (IsViewOptionsTabActive)
			{
				ObjectVisibilityListService?.BringIntoFocus();
			}
			else
			{
				LayerListService?.BringIntoFocus();
			}
		}

		public string MeasurementUnit => "mil";

		/// <summary>
		/// Exposed as int for binding; the setter also raises Is3DMode, which derives from it, and
		/// restarts the search.
		/// </summary>
		public int ViewMode
		{
			get
			{
				return (int)model.ViewMode;
			}
			set
			{
				model.ViewMode = (ViewModeEnum)value;
				RaisePropertiesChanged("ViewMode", "Is3DMode");
				RestartSearchCommand?.Execute(null);
			}
		}

		public bool Is3DMode
		{
			get { return (ViewMode == (int)ViewModeEnum.ThreeDMode); }
			// The setter is empty so a two-way binding has a target; the value always comes from
			// ViewMode.
			set { }
		}

		/// <summary>
		/// Int form of IsShow3DBodies: 1 means shown, and any other written value turns 3D bodies
		/// off.
		/// </summary>
		public int Show3DBody
		{
			get
			{
				return Convert.ToInt32(model.IsShow3DBodies);
			}
			set
			{
				model.IsShow3DBodies = value == 1;
				RaisePropertiesChanged("Show3DBody");
			}
		}

		/// <summary>
		/// Gray, Mono and Hide all map to On, and anything is Off when single layer mode is
		/// unavailable. Writing On calls CycleSingleLayerMode, letting the model pick the next
		/// mode, and writing Off switches it off.
		/// </summary>
		public int SingleLayerMode
		{
			get
			{
				if (!IsSingleModeAvailable)
				{
					return (int)SingleLayerModeEnum.Off;
				}

				switch (model.SingleLayerMode)
				{
					case TSingleLayerMode.eSingleLayerMode_Gray:
					case TSingleLayerMode.eSingleLayerMode_Mono:
					case TSingleLayerMode.eSingleLayerMode_Hide:
						return (int)SingleLayerModeEnum.On;
					default:
						return (int)SingleLayerModeEnum.Off;
				}
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				var data = (SingleLayerModeEnum)value;
				switch (data)
				{
					case SingleLayerModeEnum.Off:
						model.SingleLayerMode = TSingleLayerMode.eSingleLayerMode_Off;
						break;
					case SingleLayerModeEnum.On:
						model.CycleSingleLayerMode();
						break;
				}
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertiesChanged("SingleLayerMode", "IsSingleLayerMode", "CurrentSingleLayerMode", "IsSingleModeAvailable");
			}
		}

		public bool IsSingleLayerMode => ((model.SingleLayerMode != TSingleLayerMode.eSingleLayerMode_Off) && IsSingleModeAvailable);

		public bool IsSingleModeAvailable => model.IsSingleModeAvailable;

		/// <summary>
		/// Label for the current mode; Off and any other value give an empty string.
		/// </summary>
		public string CurrentSingleLayerMode
		{
			get
			{
				switch (model.SingleLayerMode)
				{
					case TSingleLayerMode.eSingleLayerMode_Gray:
						return "Gray";
					case TSingleLayerMode.eSingleLayerMode_Mono:
						return "Mono";
					case TSingleLayerMode.eSingleLayerMode_Hide:
						return "Hide";
					default:
						return string.Empty;
				}
			}
		}

		public ICommand NavigateToSettingsCommand
		{
			get
			{
				return navigateToSettingsCommand ??
					(navigateToSettingsCommand = new RelayCommand<object>(NavigateToSettings, obj => true));
			}
		}

		private void NavigateToSettings(object obj)
		{
			var client = (DXP.GlobalVars.Client as IProcessLauncher);
			client?.SendMessage(new StringBuilder(SetupPreferenceCommand), new StringBuilder(SetupPreferenceCommandParams), 1, DXP.GlobalVars.Client.GetCurrentView());
		}

		public bool IsShowGrid
		{
			get
			{
				return model.IsShowGrid;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsShowGrid = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Returns a new brush on every read; the setter accepts only a SolidColorBrush, since its
		/// color is read through an as-cast.
		/// </summary>
		public Brush GridColor
		{
			get
			{
				return new SolidColorBrush(PcbHelper.PcbToWpfColor(model.GridColor));
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.GridColor = PcbHelper.WpfToPcbColor(((value as SolidColorBrush).Color));
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Null and the current value are ignored; otherwise the model switches to the
		/// configuration by name before the field is updated and the change raised.
		/// </summary>
		public ViewConfigurationViewModel CurrentConfiguration
		{
			get { return currentConfiguration; }
			set
			{
				if (value == null || value == currentConfiguration)
					return;

				model.ChangeConfiguration(value.Name);
				currentConfiguration = value;
				RaisePropertyChanged("CurrentConfiguration");
			}
		}

		private void UpdateConfigurations()
		{
			Configurations.ClearAndAddRange(model.GetViewConfigurations().Select(confModel => new ViewConfigurationViewModel(confModel)));
			UpdateCurrentConfiguration();
		}

		/// <summary>
		/// Matches the board's active configuration by exact name; with no match a placeholder view
		/// model stands in. The field is set directly so the model is not asked to switch
		/// configuration again.
		/// </summary>
		private void UpdateCurrentConfiguration()
		{
			string currentConfigurationName = model.Board.GraphicalConfiguration.Get_Name();
			currentConfiguration = Configurations.FirstOrDefault(conf => conf.Name == currentConfigurationName) ??
				new ActiveNotSavedConfigurationViewModel();
			RaisePropertyChanged("CurrentConfiguration");
		}

		public ICommand CreateConfigurationCommand
		{
			get
			{
				// Adds a configuration with a unique name at position Configurations.Count, then
				// selects it through the CurrentConfiguration setter, which calls
				// ChangeConfiguration.
				return createConfigurationCommand ??
					(createConfigurationCommand = new RelayCommand<object>(param => { CurrentConfiguration = new ViewConfigurationViewModel(model.AddConfiguration(GetUniqueConfigurationName(), Configurations.Count)); }));
			}
		}

		/// <summary>
		/// Counts up from 1 until no configuration has the name, ignoring case. With "New
		/// Configuration 1" and "new configuration 2" present it returns "New Configuration 3".
		/// </summary>
		private string GetUniqueConfigurationName()
		{
			string name;
			int postfix = 1;
			do
			{
				name = string.Format("New Configuration {0}", postfix++);
			} while (Configurations.Any(conf => name.Equals(conf.Name, StringComparison.OrdinalIgnoreCase)));
			return name;
		}

		public ICommand SaveConfigurationCommand
		{
			get
			{
				return saveConfigurationCommand ??
					(saveConfigurationCommand = new RelayCommand<object>(
						param =>
						{
							model.SaveConfiguration(CurrentConfiguration.Model);
						},
						param => IsActiveView && currentConfiguration != null && currentConfiguration.CanEdit));
			}
		}

		public ICommand DeleteConfigurationCommand
		{
			get
			{
				return deleteConfigurationCommand ??
					(deleteConfigurationCommand = new RelayCommand<object>(
						param =>
						{
							model.RemoveConfiguration(CurrentConfiguration.Model);
						},
						param => IsActiveView && currentConfiguration != null && currentConfiguration.CanEdit));
			}
		}

		/// <summary>
		/// Routes a key to the layers map or the view options map depending on which tab is active.
		/// </summary>
		public ICommand ProcessKeyEventsCommand
		{
			get
			{
				return processKeyEventsCommand ??
					(processKeyEventsCommand = new RelayCommand<KeyEventArgs>(args =>
					{
						if (ViewModelHelper.IsHotKeyCanNotBeProcessed(args.KeyboardDevice))
							return;

						if (IsLayersAndColorsTabActive)
							ProcessLayersKeyEvents(args);
						else
							ProcessViewOptionsKeyEvents(args);
					}));
			}
		}

		private void ProcessViewOptionsKeyEvents(KeyEventArgs args)
		{
			if (ViewModelHelper.IsHotKeyCanNotBeProcessed(args.KeyboardDevice))
				return;

			if (viewOptionsActionMap.ContainsKey(args.Key))
			{
				viewOptionsActionMap[args.Key]();
				args.Handled = true;
			}
		}

		public ICommand RestartSearchCommand { get; set; }

		/// <summary>
		/// Refreshes the three filtered views, whose filters read filterText; the views are created
		/// by the Init methods, so this needs DocumentOpening to have run.
		/// </summary>
		public string FilterText
		{
			get
			{
				return filterText;
			}
			set
			{
				filterText = value;
				RaisePropertyChanged("FilterText");
				RefreshSystemColorsView();
				RefreshObjectsVisibilityView();
				RefreshThreeDLayersView();
			}
		}

		/// <summary>
		/// First layer set, or null when there are none.
		/// </summary>
		private LayerSetViewModel DefaultLayerSet => LayerSets?.FirstOrDefault();

		public LayerSetViewModel CurrentLayerSet
		{
			get
			{
				// Falls back to the first layer set while no explicit selection has been made or
				// after the field was cleared.
				return currentLayerSet ?? DefaultLayerSet;
			}
			set
			{
				if (value == null)
					return;

				currentLayerSet = value;
				// Both flags are set before the model call so the echoed notifications neither
				// replace currentLayerSet nor run a full Update.
				ignoreLayerSetChangedNotification = true;
				ignoreUpdateLayerTabsNotification = true;
				model.SetCurrentLayerSet(value.Model);
				ignoreUpdateLayerTabsNotification = false;
				// While ignoreLayerSetChangedNotification is still true, LayerSets is not rebuilt
				// here, so the selected value stays an element of the list bound to the selector.
				UpdateLayersetsAndStackLayers();
				UpdateTabLayers();
				ignoreLayerSetChangedNotification = false;
				RaisePropertyChanged("CurrentLayerSet");
				RaisePropertyChanged("IsLayerSetSaveable");
			}
		}

		/// <summary>
		/// Saveable only when the set is unlocked, an active layer exists and the set differs from
		/// its saved state.
		/// </summary>
		public bool IsLayerSetSaveable => !CurrentLayerSet.IsLocked && ActiveLayer != null && CurrentLayerSet.IsModified;

		public bool IsViewFromBottom
		{
			get
			{
				return model.IsViewFromBottom;
			}
			set
			{
				model.IsViewFromBottom = value;
				RaisePropertyChanged();
				CurrentLayerSet.RaiseIsModifiedChanged();
			}
		}

		public ICommand CreateLayerSetCommand
		{
			get
			{
				return createLayerSetCommand ??
					(createLayerSetCommand = new RelayCommand<object>(obj =>
					{
						// The model returns the new set's index; the lists are rebuilt first so
						// LayerSets[index] is the new view model, assuming LayerSets keeps
						// model.LayerSets order.
						int index = model.CreateLayerSet();
						UpdateLayersetsAndStackLayers();
						UpdateTabLayers();
						CurrentLayerSet = LayerSets[index];
					}));
			}
		}

		public ICommand ImportLayerSetCommand
		{
			get
			{
				return importLayerSetCommand ??
					(importLayerSetCommand = new RelayCommand<object>(obj =>
					{
						model.ImportLayerSet();
						UpdateLayersetsAndStackLayers();
						UpdateTabLayers();
					}));
			}
		}

		public ICommand ExportLayerSetCommand
		{
			get
			{
				return exportLayerSetCommand ??
					(exportLayerSetCommand = new RelayCommand<object>(obj =>
					{
						model.ExportLayerSet();
					}));
			}
		}

		public ICommand SaveLayerSetCommand
		{
			get
			{
				return saveLayerSetCommand ??
					(saveLayerSetCommand = new RelayCommand<object>(obj =>
					{
						model.SaveLayerSet(CurrentLayerSet.Model);
						CurrentLayerSet.RaiseIsModifiedChanged();
					}, obj => IsActiveView && IsLayerSetSaveable));
			}
		}

		public ICommand DeleteLayerSetCommand
		{
			get
			{
				return deleteLayerSetCommand ??
					(deleteLayerSetCommand = new RelayCommand<object>(obj =>
					{
						// The selection moves to the first set before the candidate is removed
						// from the list and the model, then the lists are rebuilt from the model.
						LayerSetViewModel deleteCandidate = CurrentLayerSet;
						CurrentLayerSet = DefaultLayerSet;
						LayerSets.Remove(deleteCandidate);
						model.DeleteLayerSet(deleteCandidate.Model);
						UpdateLayersetsAndStackLayers();
						UpdateTabLayers();
					}, obj => IsActiveView && !CurrentLayerSet.IsLocked));
			}
		}

		public IComparer<object> LayerComparer => GetLayerComparer();

		/// <summary>
		/// Uses the alphanumeric comparer unless the sort option exists and equals 2, in which case
		/// null is passed to ClearAndAddRange as the comparer.
		/// </summary>
		private IComparer<object> GetLayerComparer()
		{
			var internalOptions = DXP.GlobalVars.Client?.GetInternalOptions();
			if (internalOptions == null)
				return comparator;
			if (!internalOptions.OptionExists(LayerSortKey))
				return comparator;
			if (internalOptions.ReadInteger(LayerSortKey) == LegacyLayerSortingMode)
				return null;
			return comparator;
		}

		/// <summary>
		/// Recreates every layer view model from the model, so references to old instances go
		/// stale; focus is then re-resolved and the kind lookups recomputed. Signal layers keep
		/// model order, which the T, B and digit hotkeys depend on, while the other groups are
		/// sorted by name with LayerComparer.
		/// </summary>
		private void UpdateLayersetsAndStackLayers()
		{
			model.UpdateLayersetsAndStackLayers(currentLayerSet?.Model);

			// LayerSets is rebuilt only when this refresh was not started by the CurrentLayerSet
			// setter.
			if (!ignoreLayerSetChangedNotification)
			{
				LayerSets.ClearAndAddRange(model.LayerSets.Select(layerSet => new LayerSetViewModel(layerSet, ValidateLayersetName)));
				RaisePropertyChanged("CurrentLayerSet");
				RaisePropertyChanged("IsLayerSetSaveable");
			}
			SignalAndPlaneLayers.ClearAndAddRange(model.SignalAndPlaneLayers.Select(signalLayer => new SignalAndPlaneLayerViewModel(signalLayer, messenger)));
			RaisePropertyChanged("AreAnySignalLayersVisible");
			RaisePropertyChanged("AreAllSignalLayersVisibilityDefined");
			RaisePropertyChanged("AreAllSignalLayerSameState");
			ComponentLayers.ClearAndAddRange(model.ComponentLayers.Select(componentLayer => new ComponentLayerViewModel(this, componentLayer, messenger)), (vm => vm.Name), LayerComparer);
			RaisePropertyChanged("AreAnyComponentTopLayersVisible");
			RaisePropertyChanged("AreAnyComponentBottomLayersVisible");
			RaisePropertyChanged("AreAnyComponentLayersVisible");
			RaisePropertyChanged("AreAllComponentLayersVisibilityDefined");
			RaisePropertyChanged("AreAllComponentTopLayersVisibilityDefined");
			RaisePropertyChanged("AreAllComponentBottomLayersVisibilityDefined");
			RaisePropertyChanged("AreAllComponentTopLayerSameState");
			RaisePropertyChanged("AreAllComponentBottomLayerSameState");
			// Route guide layers are left out of the mechanical list.
			MechanicalLayers.ClearAndAddRange(model.MechanicalLayers.Where(layer => !layer.IsRouteGuide).Select(mechanicalLayer => new MechanicalLayerViewModel(this, mechanicalLayer, messenger)), (vm => vm.Name), LayerComparer);
			RaisePropertyChanged("AreAnyMechanicalLayersVisible");
			RaisePropertyChanged("AreAllMechanicalLayersVisibilityDefined");
			RaisePropertyChanged("AreAllMechanicalLayerSameState");
			OtherLayers.ClearAndAddRange(model.OtherLayers.Select(otherLayer => new OtherLayerViewModel(otherLayer, messenger)), (vm => vm.Name), LayerComparer);
			RaisePropertyChanged("AreAnyOtherLayersVisible");
			RaisePropertyChanged("AreAllOtherLayersVisibilityDefined");
			RaisePropertyChanged("AreAllOtherLayerSameState");
			RaisePropertyChanged("AreAllLayersVisibleDefined");
			// The previous focus target was replaced by a new instance, so it is looked up again.
			FocusedLayer = GetFocusedLayer();
			UpdateAvailableMechLayerKinds();
			UpdateAvailableLayerPairKinds();
		}

		/// <summary>
		/// For a collection adapter, the adapter with the same CollectionType is returned; for a
		/// layer, the first layer in any collection that Equals the old one. Without such an equal
		/// layer focus becomes null.
		/// </summary>
		private object GetFocusedLayer()
		{
			if (focusedLayer is ILayerCollectionTreeItem)
			{
				var collection = focusedLayer as ILayerCollectionTreeItem;
				var treeCollection = LayerCollections.FirstOrDefault(x => x.CollectionType == collection.CollectionType);
				if (treeCollection != null)
				{
					return treeCollection;
				}
				
				return null;
			}
			return LayerCollections.Select(it => it.Layers.FirstOrDefault(l => l.Equals(focusedLayer))).FirstOrDefault(it => it != null);
		}

		public LayerViewModel ActiveLayer
		{
			get
			{
				// A new wrapper is created on each read, so callers compare it with Equals, never
				// by reference.
				return model.ActiveLayer == null ? null : new LayerViewModel(model.ActiveLayer);
			}
			set
			{
				// Null and the already active layer (same model Id) are ignored.
				if (value == null || value.Model?.Id == model.ActiveLayer?.Id)
					return;
				ignoreUpdateLayerTabsNotification = true;
				model.ActiveLayer = value.Model;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
				CurrentLayerSet.RaiseIsModifiedChanged();
			}
		}

		/// <summary>
		/// Cancels pending grid panel work before the model list is refreshed, then keeps only
		/// layers not forbidden by the current graphical configuration.
		/// </summary>
		private void UpdateTabLayers()
		{
			if (!model.IsInitialized)
				return;

			GridPanelsService?.Cancel();
			model.UpdateTabLayers();
			Layers.ClearAndAddRange(model.Layers.Where(layer => !model.Board.GraphicalConfiguration.GetState_ForbiddenLayers().Contains(layer.TV7Layer)).Select(layer => new LayerViewModel(layer)));
			RaisePropertyChanged("ActiveLayer");
		}

		/// <summary>
		/// True only when each group's enabled layers are all visible; an empty group counts as
		/// fully visible.
		/// </summary>
		public bool AreAllLayersVisibleDefined => AreAllSignalLayersVisibilityDefined
												  && AreAllComponentLayersVisibilityDefined
												  && AreAllMechanicalLayersVisibilityDefined
												  && AreAllOtherLayersVisibilityDefined;

		/// <summary>
		/// The group toggles cycle through three states. With a mixed set, writing true first
		/// snapshots the mix and shows everything; writing false when all are visible hides
		/// everything; writing true when none are visible shows everything and then restores the
		/// snapshot, so the original mix returns.
		/// </summary>
		public bool AreAnyLayersVisible
		{
			get { return AreAnySignalLayersVisible || AreAnyComponentLayersVisible || AreAnyMechanicalLayersVisible || AreAnyOtherLayersVisible; }
			set
			{
				PostponeBoardRefreshAndModify();

				bool oldValue = AreAnyLayersVisible;
				// Enabled component sides plus every signal, mechanical and other layer form the
				// "AllLayers" snapshot.
				var layers = SignalAndPlaneLayers.OfType<ILayerViewModel>()
					.Union(ComponentLayers.Where(x => x.Top.IsEnabled).Select(x => x.Top))
					.Union(ComponentLayers.Where(x => x.Bottom.IsEnabled).Select(x => x.Bottom))
					.Union(MechanicalLayers)
					.Union(OtherLayers).ToArray();

				bool areAllLayerSameState = AreAllComponentBottomLayerSameState && AreAllComponentTopLayerSameState
						 && AreAllSignalLayerSameState && AreAllMechanicalLayerSameState && AreAllOtherLayerSameState;

				// Shows everything unless all layers are already visible, in which case the
				// written value is used.
				var newValue = !AreAllLayersVisibleDefined || value;

				if (!areAllLayerSameState)
				{
					StoreCurrentStateOfLayerVisibility("AllLayers", layers);
				}

				SetAllSignalLayersVisible(newValue);
				SetAllComponentLayersVisible(newValue);
				SetAllMechanicalLayersVisible(newValue);
				SetAllOtherLayersVisible(newValue);

				if (!oldValue && areAllLayerSameState)
				{
					RestoreCurrentStateOfLayerVisibility("AllLayers", layers);
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Only enabled layers count; All over an empty set gives true.
		/// </summary>
		public bool AreAllSignalLayersVisibilityDefined => SignalAndPlaneLayers.Where(x => x.IsEnabled).All(signalLayer => signalLayer.IsVisible);

		/// <summary>
		/// True when the enabled signal layers are uniformly visible or uniformly hidden, including
		/// when there are none.
		/// </summary>
		public bool AreAllSignalLayerSameState
		{
			get
			{
				var signalLayers = SignalAndPlaneLayers.Where(x => x.IsEnabled).ToArray();
				return signalLayers.All(signalLayer => signalLayer.IsVisible) || signalLayers.All(signalLayer => !signalLayer.IsVisible);
			}
		}

		public bool AreAnySignalLayersVisible
		{
			get { return SignalAndPlaneLayers.Any(signalLayer => signalLayer.IsVisible && signalLayer.IsEnabled); }
			set
			{
				PostponeBoardRefreshAndModify();
				bool oldValue = AreAnySignalLayersVisible;
				bool sameState = AreAllSignalLayerSameState;

				if (!sameState)
				{
					StoreCurrentStateOfLayerVisibility("SignalAndPlaneLayers", SignalAndPlaneLayers);
				}

				SetAllSignalLayersVisible(!AreAllSignalLayersVisibilityDefined || value);

				if (!oldValue && sameState)
				{
					RestoreCurrentStateOfLayerVisibility("SignalAndPlaneLayers", SignalAndPlaneLayers);
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Showing sets every layer, disabled ones too; hiding touches only enabled layers, so
		/// disabled layers keep their state.
		/// </summary>
		private void SetAllSignalLayersVisible(bool value)
		{
			foreach (var signalLayer in SignalAndPlaneLayers)
			{
				if (value || signalLayer.IsEnabled)
				{
					signalLayer.IsVisible = value;
				}
			}
		}

		public bool AreAllComponentLayersVisibilityDefined => AreAllComponentTopLayersVisibilityDefined && AreAllComponentBottomLayersVisibilityDefined;

		public bool AreAnyComponentLayersVisible
		{
			get { return AreAnyComponentTopLayersVisible || AreAnyComponentBottomLayersVisible; }
			set
			{
				PostponeBoardRefreshAndModify();

				bool oldValue = AreAnyComponentLayersVisible;
				var layers = ComponentLayers.Where(x => x.Top.IsEnabled).Select(x => x.Top);
				var otherLayers = ComponentLayers.Where(x => x.Bottom.IsEnabled).Select(x => x.Bottom);
				var allLayers = layers.OfType<ILayerViewModel>().Union(otherLayers).ToArray();
				// Needs each side to be uniform and both sides to agree; top all visible and
				// bottom all hidden passes the per-side checks but not the combined one, so a
				// snapshot is taken.
				bool sameState = AreAllComponentBottomLayerSameState && AreAllComponentTopLayerSameState && (allLayers.All(x => x.IsVisible) || allLayers.All(x => !x.IsVisible));

				if (!sameState)
				{
					StoreCurrentStateOfLayerVisibility("ComponentLayers", allLayers);
				}

				SetAllComponentLayersVisible(!AreAllComponentLayersVisibilityDefined || value);

				if (!oldValue && sameState)
				{
					RestoreCurrentStateOfLayerVisibility("ComponentLayers", allLayers);
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Unlike the other groups, both sides are set whether or not they are enabled.
		/// </summary>
		private void SetAllComponentLayersVisible(bool value)
		{
			foreach (var componentLayer in ComponentLayers)
			{
				componentLayer.Top.IsVisible = value;
				componentLayer.Bottom.IsVisible = value;
			}
		}

		public bool AreAllComponentTopLayersVisibilityDefined => ComponentLayers.Where(x => x.Top.IsEnabled).All(componentLayer => componentLayer.Top.IsVisible);

		public bool AreAllComponentTopLayerSameState
		{
			get
			{
				var layers = ComponentLayers.Where(x => x.Top.IsEnabled).ToArray();
				return layers.All(componentLayer => componentLayer.Top.IsVisible) ||
					   layers.All(componentLayer => !componentLayer.Top.IsVisible);
			}
		}

		public bool AreAnyComponentTopLayersVisible
		{
			get { return ComponentLayers.Any(componentLayer => componentLayer.Top.IsVisible && componentLayer.Top.IsEnabled); }
			set
			{
				PostponeBoardRefreshAndModify();
				bool oldValue = AreAnyComponentTopLayersVisible;
				bool sameState = AreAllComponentTopLayerSameState;
				// Shows all tops unless every enabled top is already visible, in which case the
				// written value is used.
				var newValue = !AreAllComponentTopLayersVisibilityDefined || value;

				if (!sameState)
				{
					// The top snapshot covers every pair, disabled tops included.
					StoreCurrentStateOfLayerVisibility("ComponentLayersTop", ComponentLayers.Select(x => x.Top));
				}

				foreach (var componentLayer in ComponentLayers)
				{
					if (newValue || componentLayer.Top.IsEnabled)
					{
						componentLayer.Top.IsVisible = newValue;
					}
				}

				if (!oldValue && sameState)
				{
					RestoreCurrentStateOfLayerVisibility("ComponentLayersTop", ComponentLayers.Select(x => x.Top));
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		public bool AreAllComponentBottomLayersVisibilityDefined => ComponentLayers.Where(x => x.Bottom.IsEnabled).All(componentLayer => componentLayer.Bottom.IsVisible);

		public bool AreAllComponentBottomLayerSameState
		{
			get
			{
				var layers = ComponentLayers.Where(x => x.Bottom.IsEnabled).ToArray();
				return layers.All(componentLayer => componentLayer.Bottom.IsVisible) ||
					   layers.All(componentLayer => !componentLayer.Bottom.IsVisible);
			}
		}

		public bool AreAnyComponentBottomLayersVisible
		{
			get { return ComponentLayers.Any(componentLayer => componentLayer.Bottom.IsVisible && componentLayer.Bottom.IsEnabled); }
			set
			{
				PostponeBoardRefreshAndModify();
				bool oldValue = AreAnyComponentBottomLayersVisible;
				bool sameState = AreAllComponentBottomLayerSameState;
				var newValue = !AreAllComponentBottomLayersVisibilityDefined || value;

				if (!sameState)
				{
					// The bottom snapshot covers every pair, disabled bottoms included.
					StoreCurrentStateOfLayerVisibility("ComponentLayersBottom", ComponentLayers.Select(x => x.Bottom));
				}

				foreach (var componentLayer in ComponentLayers)
				{
					if (newValue || componentLayer.Bottom.IsEnabled)
					{
						componentLayer.Bottom.IsVisible = newValue;
					}
				}

				if (!oldValue && sameState)
				{
					RestoreCurrentStateOfLayerVisibility("ComponentLayersBottom", ComponentLayers.Select(x => x.Bottom));
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		public ICommand AddLayerPairCommand
		{
			get
			{
				return addLayerPairCommand ??
					(addLayerPairCommand = new RelayCommand<object>(obj =>
					{
						// Both flags plus BeginLayersUpdate keep the model notifications from
						// rebuilding the lists while the dialog and the pair objects are in use;
						// the finally block runs a single Update instead.
						ignoreUpdateLayerTabsNotification = true;
						ignoreUpdateLayersNotification = true;
						model.BeginLayersUpdate();
						try
						{
							// The new pair goes to the master stack unless a component pair is
							// focused, in which case it goes to that pair's source group.
							var focusedSourceIdentity = model.Board.MasterLayerStack.Id();
							if (focusedLayer is ComponentLayerViewModel)
								focusedSourceIdentity = (focusedLayer as ComponentLayerViewModel).SourceIdentity;
							var data = model.AddMechanicalPair(focusedSourceIdentity, model.CreateMechanicalLayer(), model.CreateMechanicalLayer());
							var pairLayer = new ComponentLayerViewModel(this, data, messenger);
							// A new side starts visible only if every enabled side of its kind is
							// uniform and the first existing pair's side is visible; with no pairs
							// it starts hidden.
							pairLayer.Bottom.IsVisible = AreAllComponentBottomLayerSameState && (ComponentLayers.Select(x => x.Bottom).FirstOrDefault()?.IsVisible ?? false);
							pairLayer.Top.IsVisible = AreAllComponentTopLayerSameState && (ComponentLayers.Select(x => x.Top).FirstOrDefault()?.IsVisible ?? false);
							// Includes the new pair's own kind so the editor can offer it.
							UpdateAvailableLayerPairKinds(pairLayer);

							var newPairWindowViewModel = new LayerPairEditorViewModel();
							newPairWindowViewModel.Initialize(pairLayer, availableLayerPairKinds, ValidatePairLayerNumber, true);
							var result = LayerEditorService.EditLayerPair(newPairWindowViewModel);
							if (result)
							{
								newPairWindowViewModel.ApplyChanges(model, pairLayer, true);
								// For a designator pair, the user may choose to place assembly
								// designators on the board.
								if (pairLayer.PairKind == TMechanicalLayerPairKind.ePairDesignator &&
									Melnotro.Controls.Wpf.MessageBox.Show($"Would you like to add .Designator string to {pairLayer.Top.Name}/{pairLayer.Bottom.Name} layers?", "Confirmation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
								{
									(model.Board.Board as IPCB_BoardEx)?.PlaceAssemblyDesignators(true);
								}

								// With additional layers on and a known kind, the pair is copied
								// to every other substack that lacks a pair of that kind, using
								// the same kind through a non-interactive editor.
								if (OptionsHelper.UseAdditionalLayers && pairLayer.PairKind != TMechanicalLayerPairKind.ePairUnknown)
								{
									int masterStackSubLayersCount = model.Board.MasterLayerStack.SubstackCount();
									for (int i = 0; i < masterStackSubLayersCount; i++)
									{
										string subStackID = model.Board.MasterLayerStack.GetState_Substacks(i).Id();

										if (subStackID == focusedSourceIdentity)
											continue;
										if (ComponentLayers.Any(x => x.SourceIdentity == subStackID && x.PairKind == pairLayer.PairKind)) continue;
										var layerModel = model.AddMechanicalPair(subStackID, model.CreateMechanicalLayer(),
											model.CreateMechanicalLayer());
										var layer = new ComponentLayerViewModel(this, layerModel, messenger);
										var pairEditor = new LayerPairEditorViewModel();
										pairEditor.Initialize(layer, availableLayerPairKinds, ValidatePairLayerNumber, true);
										pairEditor.LayerPairKind = pairLayer.PairKind;
										pairEditor.ApplyChanges(model, layer, true);
									}
								}
							}
							else
							{
								// On cancel, the pair created above is removed from the model
								// again.
								if (model.DeleteLayerPair(pairLayer.MechanicalModel))
								{
									ComponentLayers.Remove(pairLayer);
								}
							}
						}
						finally
						{
							// Flags are cleared and the update ended before Update rebuilds
							// everything, covering the changes whose notifications were skipped.
							ignoreUpdateLayersNotification = false;
							ignoreUpdateLayerTabsNotification = false;
							model.EndLayersUpdate();
							Update();
						}
					}, obj => IsActiveView));
			}
		}

		public ICommand ShowLayerStackManagerCommand
		{
			get
			{
				// Opens the layer stack manager dialog through the PCB helper service.
				return showLayerStackManagerCommand ?? (showLayerStackManagerCommand = new RelayCommand<object>(
							obj => { pcbHelperService.OpenLayerStackManagerDialog(null); }));
			}
		}

		public ICommand DeleteLayerPairCommand
		{
			get
			{
				return deleteLayerPairCommand ??
					(deleteLayerPairCommand = new RelayCommand<object>(selectedItem =>
					{
						// Expects a ComponentLayerViewModel; the list entry is removed only when
						// the model reports that it deleted the pair.
						var pairLayer = selectedItem as ComponentLayerViewModel;
						ignoreUpdateLayerTabsNotification = true;
						try
						{
							if (model.DeleteLayerPair(pairLayer.MechanicalModel))
							{
								ComponentLayers.Remove(pairLayer);
							}
						}
						finally
						{
							ignoreUpdateLayerTabsNotification = false;
						}
					}));
			}
		}

		/// <summary>
		/// The mechanical aggregates count only layers with IsInMechanicalList set; the setters
		/// below change only those layers as well.
		/// </summary>
		public bool AreAllMechanicalLayersVisibilityDefined => MechanicalLayers.Where(mechLayer => mechLayer.IsInMechanicalList && mechLayer.IsEnabled).All(mechLayer => mechLayer.IsVisible);

		public bool AreAllMechanicalLayerSameState
		{
			get
			{
				var layers = MechanicalLayers.Where(mechLayer => mechLayer.IsInMechanicalList && mechLayer.IsEnabled).ToArray();
				return layers.All(mechLayer => mechLayer.IsVisible) || layers.All(mechLayer => !mechLayer.IsVisible);
			}
		}

		public bool AreAnyMechanicalLayersVisible
		{
			get { return MechanicalLayers.Where(mechLayer => mechLayer.IsInMechanicalList).Any(mechLayer => mechLayer.IsVisible && mechLayer.IsEnabled); }
			set
			{
				PostponeBoardRefreshAndModify();

				bool oldValue = AreAnyMechanicalLayersVisible;
				bool sameState = AreAllMechanicalLayerSameState;

				if (!sameState)
				{
					StoreCurrentStateOfLayerVisibility("MechanicalLayers", MechanicalLayers);
				}

				SetAllMechanicalLayersVisible(!AreAllMechanicalLayersVisibilityDefined || value);

				if (!oldValue && sameState)
				{
					RestoreCurrentStateOfLayerVisibility("MechanicalLayers", MechanicalLayers);
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		private void SetAllMechanicalLayersVisible(bool value)
		{
			foreach (var mechLayer in MechanicalLayers.Where(mechLayer => mechLayer.IsInMechanicalList))
			{
				if (value || mechLayer.IsEnabled)
				{
					mechLayer.IsVisible = value;
				}
			}
		}

		public ICommand AddMechanicalLayerCommand
		{
			get
			{
				return addMechanicalLayerCommand ??
					(addMechanicalLayerCommand = new RelayCommand<object>(obj =>
					{
						ignoreUpdateLayerTabsNotification = true;
						ignoreUpdateLayersNotification = true;
						model.BeginLayersUpdate();
						try
						{
							MechanicalLayerEditorViewModel editorViewModel = new MechanicalLayerEditorViewModel();
							var layerModel = model.CreateMechanicalLayer();
							var viewModel = new MechanicalLayerViewModel(this, layerModel, messenger);
							// Starts visible only if every listed enabled mechanical layer shares
							// one state and the first layer is visible.
							viewModel.IsVisible = AreAllMechanicalLayerSameState && (MechanicalLayers.FirstOrDefault()?.IsVisible ?? false);
							editorViewModel.Initialize(viewModel, availableMechLayerKinds, ValidateMechLayerNumber, ValidateMechanicalLayerAvailableNumber, true);

							if (LayerEditorService.EditMechanicalLayer(editorViewModel))
							{
								// If the user picked a different number, the number is applied to
								// the created layer, then the model's layer at that number is
								// wrapped anew and receives the chosen name and kind.
								if (viewModel.LayerNumber != editorViewModel.LayerNumber)
								{
									editorViewModel.ApplyChangesLayerNumber(viewModel);

									MechanicalLayerModel layer = model.GetMechanicalLayer(editorViewModel.LayerNumber);
									MechanicalLayerViewModel viewModel2 = new MechanicalLayerViewModel(this, layer, messenger);
									editorViewModel.ApplyChangesNameAndKind(viewModel2);
								}
								else
								{
									editorViewModel.ApplyChanges(viewModel);
								}
							}
							else
							{
								// On cancel, the layer created for the dialog is removed from the
								// model.
								model.DeleteMechanicalLayer(layerModel);
							}
						}
						finally
						{
							ignoreUpdateLayersNotification = false;
							ignoreUpdateLayerTabsNotification = false;
							model.EndLayersUpdate();
							Update();
						}
					}, obj => IsActiveView && model.AnyMechanicalLayerAvailable()));
			}
		}

		public ICommand DeleteMechanicalLayerCommand
		{
			get
			{
				return deleteMechanicalLayerCommand ??
					(deleteMechanicalLayerCommand = new RelayCommand<object>(selectedItem =>
					{
						// Expects a MechanicalLayerViewModel and removes it from the list only
						// after a successful model deletion.
						var mechanicalLayer = selectedItem as MechanicalLayerViewModel;
						ignoreUpdateLayerTabsNotification = true;
						try
						{
							if (model.DeleteMechanicalLayer(mechanicalLayer.Model))
							{
								MechanicalLayers.Remove(mechanicalLayer);
							}
						}
						finally
						{
							ignoreUpdateLayerTabsNotification = false;
						}
					}));
			}
		}

		public ICommand ValidateShortNameCommand
		{
			get
			{
				return validateShortNameCommand ?? (validateShortNameCommand = new RelayCommand<GridCellValidationParameters>(ValidateShortName));
			}
		}

		/// <summary>
		/// Accepts only whole numbers 1 to 1024, so "0" and "abc" both get the range message. A
		/// number is also rejected when another mechanical layer has that IndexInFamily; the
		/// focused layer's own number is allowed, so a mechanical layer must be focused.
		/// </summary>
		private void ValidateShortName(GridCellValidationParameters obj)
		{
			int value;
			if (!int.TryParse(obj.Value as string, out value) || value < 1 || value > MaxMechanicalLayerNumber)
			{
				obj.ErrorContent = string.Format("Should be number in range [1..{0}]", MaxMechanicalLayerNumber);
				obj.IsValid = false;
				return;
			}
			var canBeEdited = focusedLayer as MechanicalLayerViewModel;
			if (canBeEdited.Model.IndexInFamily != value && MechanicalLayers.Any(x => x.Model.IndexInFamily == value))
			{
				obj.ErrorContent = "number already exists";
				obj.IsValid = false;
				return;
			}
			obj.IsValid = true;
		}

		public bool AreAllOtherLayersVisibilityDefined => OtherLayers.Where(x => x.IsEnabled).All(otherLayer => otherLayer.IsVisible);

		public bool AreAllOtherLayerSameState
		{
			get
			{
				var layers = OtherLayers.Where(x => x.IsEnabled).ToArray();
				return layers.All(otherLayer => otherLayer.IsVisible) || layers.All(otherLayer => !otherLayer.IsVisible);
			}
		}

		public bool AreAnyOtherLayersVisible
		{
			get { return OtherLayers.Any(otherLayer => otherLayer.IsVisible && otherLayer.IsEnabled); }
			set
			{
				PostponeBoardRefreshAndModify();
				bool oldValue = AreAnyOtherLayersVisible;
				bool sameState = AreAllOtherLayerSameState;

				if (!sameState)
				{
					StoreCurrentStateOfLayerVisibility("OtherLayers", OtherLayers);
				}

				SetAllOtherLayersVisible(!AreAllOtherLayersVisibilityDefined || value);

				if (!oldValue && sameState)
				{
					RestoreCurrentStateOfLayerVisibility("OtherLayers", OtherLayers);
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Without a snapshot for the key nothing changes; layers are matched by ModelId, and
		/// layers missing from the snapshot keep their current state.
		/// </summary>
		internal void RestoreCurrentStateOfLayerVisibility(string key, IEnumerable<ILayerViewModel> collection)
		{
			if (!layerGroupsStates.ContainsKey(key))
				return;

			foreach (var viewModel in collection)
			{
				var modelState = layerGroupsStates[key].FirstOrDefault(x => x.ModelId == viewModel.ModelId);

				if (modelState != null)
				{
					viewModel.IsVisible = modelState.IsVisible;
				}
			}
		}

		/// <summary>
		/// Replaces any earlier snapshot under the same key, so only the latest mixed state can be
		/// restored.
		/// </summary>
		internal void StoreCurrentStateOfLayerVisibility(string key, IEnumerable<ILayerViewModel> collection)
		{
			if (!layerGroupsStates.ContainsKey(key))
			{
				layerGroupsStates.Add(key, new List<LayerModelState>());
			}

			layerGroupsStates[key].Clear();

			foreach (var model in collection)
			{
				layerGroupsStates[key].Add(new LayerModelState(model.ModelId, model.IsVisible));
			}
		}

		private void SetAllOtherLayersVisible(bool value)
		{
			foreach (var otherLayer in OtherLayers)
			{
				if (value || otherLayer.IsEnabled)
				{
					otherLayer.IsVisible = value;
				}
			}
		}

		public ICommand AllLayersOnCommand
		{
			get
			{
				return allLayersOnCommand ??
					(allLayersOnCommand = new RelayCommand<object>(param =>
					{
						// Shows every layer in one postponed refresh and then raises the overall
						// aggregates.
						PostponeBoardRefreshAndModify();
						SetAllLayersVisible(true);
						CommitBoardRefreshAndModify();
						RaisePropertiesChanged("AreAnyLayersVisible");
						RaisePropertiesChanged("AreAllLayersVisibleDefined");
					}));
			}
		}

		public ICommand AllLayersOffCommand
		{
			get
			{
				return allLayersOffCommand ??
					(allLayersOffCommand = new RelayCommand<object>(param =>
					{
						PostponeBoardRefreshAndModify();
						SetAllLayersVisible(false);
						CommitBoardRefreshAndModify();
					}));
			}
		}

		public ICommand AllUsedLayersOnCommand
		{
			get
			{
				return allUsedLayersOnCommand ??
					(allUsedLayersOnCommand = new RelayCommand<object>(param =>
					{
						PostponeBoardRefreshAndModify();
						SetAllUsedSignalLayersVisible();
						SetAllUsedComponentLayersVisible();
						SetAllUsedMechanicalLayersVisible();
						SetAllUsedOtherLayersVisible();
						CommitBoardRefreshAndModify();
						RaisePropertiesChanged("AreAnyLayersVisible");
						RaisePropertiesChanged("AreAllLayersVisibleDefined");
					}));
			}
		}

		/// <summary>
		/// Showing sets every layer, disabled ones too. Hiding skips disabled layers and any layer
		/// equal to the active layer, so the layer being edited stays visible; mechanical layers
		/// outside the mechanical list are never touched.
		/// </summary>
		private void SetAllLayersVisible(bool value)
		{
			foreach (var signalLayer in SignalAndPlaneLayers)
			{
				if (value || (!signalLayer.Equals(ActiveLayer) && signalLayer.IsEnabled))
				{
					signalLayer.IsVisible = value;
				}
			}

			foreach (var componentLayer in ComponentLayers)
			{
				if (value || (!componentLayer.Top.Equals(ActiveLayer) && componentLayer.Top.IsEnabled))
				{
					componentLayer.Top.IsVisible = value;
				}
				if (value || (!componentLayer.Bottom.Equals(ActiveLayer) && componentLayer.Bottom.IsEnabled))
				{
					componentLayer.Bottom.IsVisible = value;
				}
			}

			foreach (var mechLayer in MechanicalLayers.Where(mechLayer => mechLayer.IsInMechanicalList))
			{
				if (value || (!mechLayer.Equals(ActiveLayer) && mechLayer.IsEnabled))
				{
					mechLayer.IsVisible = value;
				}
			}

			foreach (var otherLayer in OtherLayers)
			{
				if (value || (!otherLayer.Equals(ActiveLayer) && otherLayer.IsEnabled))
				{
					otherLayer.IsVisible = value;
				}
			}
		}

		public ICommand AllUsedSignalLayersOnCommand
		{
			get
			{
				return allUsedSignalLayersOnCommand ??
					(allUsedSignalLayersOnCommand = new RelayCommand<object>(param =>
					{
						PostponeBoardRefreshAndModify();
						SetAllUsedSignalLayersVisible();
						CommitBoardRefreshAndModify();
					}));
			}
		}

		public ICommand AllUsedComponentLayersOnCommand
		{
			get
			{
				return allUsedComponentLayersOnCommand ??
					(allUsedComponentLayersOnCommand = new RelayCommand<object>(param =>
					{
						PostponeBoardRefreshAndModify();
						SetAllUsedComponentLayersVisible();
						CommitBoardRefreshAndModify();
					}));
			}
		}

		/// <summary>
		/// Takes a source identity string and shows the used layers of that component group only.
		/// </summary>
		public ICommand AllUsedComponentGroupsLayersOnCommand
		{
			get
			{
				return allUsedComponentGroupsLayersOnCommand ??
					(allUsedComponentGroupsLayersOnCommand = new RelayCommand<string>(param =>
					{
						PostponeBoardRefreshAndModify();
						SetAllUsedComponentLayersVisible(param);
						CommitBoardRefreshAndModify();
					}));
			}
		}

		public ICommand AllUsedMechanicalLayersOnCommand
		{
			get
			{
				return allUsedMechanicalLayersOnCommand ??
					(allUsedMechanicalLayersOnCommand = new RelayCommand<object>(param =>
					{
						PostponeBoardRefreshAndModify();
						SetAllUsedMechanicalLayersVisible();
						CommitBoardRefreshAndModify();
					}));
			}
		}

		public ICommand AllUsedOtherLayersOnCommand
		{
			get
			{
				return allUsedOtherLayersOnCommand ??
					(allUsedOtherLayersOnCommand = new RelayCommand<object>(param =>
					{
						PostponeBoardRefreshAndModify();
						SetAllUsedOtherLayersVisible();
						CommitBoardRefreshAndModify();
					}));
			}
		}

		/// <summary>
		/// Each layer is shown if used and hidden if not, whether or not it is enabled.
		/// </summary>
		private void SetAllUsedSignalLayersVisible()
		{
			foreach (var signalLayer in SignalAndPlaneLayers)
			{
				signalLayer.IsVisible = signalLayer.IsUsed;
			}
		}

		/// <summary>
		/// A null group covers every pair; otherwise only pairs whose SourceIdentity matches
		/// exactly are changed.
		/// </summary>
		private void SetAllUsedComponentLayersVisible(string group = null)
		{
			foreach (var componentLayer in ComponentLayers)
			{
				if (group != null)
				{
					if (string.Equals(componentLayer.SourceIdentity, group))
					{
						componentLayer.Top.IsVisible = componentLayer.Top.IsUsed;
						componentLayer.Bottom.IsVisible = componentLayer.Bottom.IsUsed;
					}
				}
				else
				{
					componentLayer.Top.IsVisible = componentLayer.Top.IsUsed;
					componentLayer.Bottom.IsVisible = componentLayer.Bottom.IsUsed;
				}
			}
		}

		private void SetAllUsedMechanicalLayersVisible()
		{
			foreach (var mechLayer in MechanicalLayers.Where(mechLayer => mechLayer.IsInMechanicalList))
			{
				mechLayer.IsVisible = mechLayer.IsUsed;
			}
		}

		private void SetAllUsedOtherLayersVisible()
		{
			foreach (var otherLayer in OtherLayers)
			{
				otherLayer.IsVisible = otherLayer.IsUsed;
			}
		}

		public object FocusedLayer
		{
			get
			{
				return focusedLayer;
			}
			set
			{
				// The outgoing item leaves edit mode so an inline edit does not stay open on a
				// layer that lost focus.
				if (focusedLayer is ILayerTreeItemEditor)
				{
					(focusedLayer as ILayerTreeItemEditor).InEditMode = false;
				}

				focusedLayer = value;

				RaisePropertiesChanged(new[] { "IsMechanicalPairSelected" });

				// Raising these makes bindings re-read the getters, which recompute the lookup
				// lists for the new focus.
				if (focusedLayer is MechanicalLayerViewModel)
				{
					RaisePropertiesChanged(new[] { "AvailableMechLayerKinds" });
				}
				if (focusedLayer is ComponentLayerViewModel)
				{
					RaisePropertiesChanged(new[] { "AvailableLayerPairKinds" });
				}
			}
		}

		public IEnumerable<object> SelectedLayers { get; set; }

		public bool IsMechanicalPairSelected
		{
			get
			{
				if ((FocusedLayer is ComponentLayerViewModel) && ((ComponentLayerViewModel)FocusedLayer).MechanicalModel != null)
					return true;
				return false;
			}
		}

		public ICommand DeleteLayerCommand
		{
			get
			{
				return deleteLayerCommand ??
					(deleteLayerCommand = new RelayCommand<object>(
						param =>
						{
							// With several items selected, the deletions run as one batch:
							// isBatchUpdate suppresses per-layer rebuilds and BeginLayersUpdate
							// groups the model changes. Otherwise the focused item is deleted.
							if (SelectedLayers?.Count() > 1)
							{
								ignoreUpdateLayerTabsNotification = true;
								model.BeginLayersUpdate();
								isBatchUpdate = true;

								try
								{
									foreach (object obj in SelectedLayers)
									{
										RemoveSelectedLayers(obj);
									}
								}
								finally
								{
									isBatchUpdate = false;
									ignoreUpdateLayerTabsNotification = false;
									model.EndLayersUpdate();
								}
							}
							else
							{
								RemoveSelectedLayers(FocusedLayer);
							}
						},
						param =>
						{
							// Enabled only when every selected item, or the focused one, is
							// editable.
							if (SelectedLayers?.Count() > 1)
							{
								return SelectedLayers.All(IsLayerEditable);
							}
							else
							{
								return IsLayerEditable(FocusedLayer);
							}
						}));
			}
		}

		/// <summary>
		/// Component pairs and mechanical layers go to their own delete commands; any other item is
		/// ignored.
		/// </summary>
		private void RemoveSelectedLayers(object layer)
		{
			if (layer is ComponentLayerViewModel)
			{
				DeleteLayerPairCommand.Execute(layer);
			}
			if (layer is MechanicalLayerViewModel)
			{
				DeleteMechanicalLayerCommand.Execute(layer);
			}
		}

		public ICommand EditLayerCommand
		{
			get
			{
				return editLayerCommand ??
					(editLayerCommand = new RelayCommand<object>(
						param =>
						{
							// Exits when the layer list refuses to edit the parameter or no editor
							// service is registered.
							if (!LayerListService.CanEditSelected(param) || LayerEditorService == null)
								return;
							model.BeginLayersUpdate();
							try
							{
								{
									// Mechanical edit: the lookup is recomputed with this layer's
									// own kind kept, and changes apply only when the dialog is
									// confirmed.
									MechanicalLayerViewModel candidateForEdit = focusedLayer as MechanicalLayerViewModel;
									if (candidateForEdit != null)
									{
										UpdateAvailableMechLayerKinds(candidateForEdit);
										MechanicalLayerEditorViewModel mechanicalLayerEditor = new MechanicalLayerEditorViewModel();
										mechanicalLayerEditor.Initialize(candidateForEdit, availableMechLayerKinds, ValidateMechLayerNumber, ValidateMechanicalLayerAvailableNumber, false);

										if (LayerEditorService.EditMechanicalLayer(mechanicalLayerEditor))
										{
											mechanicalLayerEditor.ApplyChanges(candidateForEdit);
										}
									}
								}
								{
									// Pair edit: after confirmation, a known kind's name is copied
									// to same-kind pairs in other groups with a different name, so
									// one kind keeps one name across substacks.
									var pairLayer = focusedLayer as ComponentLayerViewModel;
									if (pairLayer != null)
									{
										UpdateAvailableLayerPairKinds(pairLayer);
										var newPairWindowViewModel = new LayerPairEditorViewModel();
										newPairWindowViewModel.Initialize(pairLayer, availableLayerPairKinds, ValidatePairLayerNumber, false);
										if (LayerEditorService.EditLayerPair(newPairWindowViewModel))
										{
											newPairWindowViewModel.ApplyChanges(model, pairLayer, false);
											if (pairLayer.PairKind != TMechanicalLayerPairKind.ePairUnknown)
											{
												// Materialized first because the filter reads Name,
												// which the loop body changes.
												foreach (var layer in ComponentLayers
													.Where(x => x.PairKind == pairLayer.PairKind && !string.Equals(x.SourceIdentity, pairLayer.SourceIdentity) && !string.Equals(x.Name, pairLayer.Name))
													.ToList())
												{
													layer.Name = pairLayer.Name;
												}
											}
										}
									}
								}
							}
							finally
							{
								model.EndLayersUpdate();
							}
						},
						param =>
						{
							if (SelectedLayers?.Count() > 1)
							{
								return SelectedLayers.All(IsLayerEditable);
							}
							else
							{
								return IsLayerEditable(FocusedLayer);
							}
						}));
			}
		}

		/// <summary>
		/// Mechanical layers are always editable and component pairs per their IsEditable flag;
		/// anything else, including null and adapters, is not.
		/// </summary>
		private bool IsLayerEditable(object layer)
		{
			if (layer is MechanicalLayerViewModel)
				return true;
			var componentLayer = layer as ComponentLayerViewModel;
			return componentLayer != null && componentLayer.IsEditable;
		}

		/// <summary>
		/// Rejects equal top and bottom numbers, numbers outside 1 to 1024, and numbers held by any
		/// paired mechanical layer other than this pair's own sides. Top 5 with bottom 5 gives
		/// LayerInUsed, and 0 or 1025 gives LayerOutOfRange.
		/// </summary>
		private bool ValidatePairLayerNumber(int currentNumber, int otherNumber, ComponentLayerViewModel currentPairLayer, out NumberValidationCodeEnum error)
		{
			error = NumberValidationCodeEnum.LayerNoError;
			if (currentNumber == otherNumber)
			{
				error = NumberValidationCodeEnum.LayerInUsed;
				return false;
			}
			if ((currentNumber > MaxMechanicalLayerNumber) || (currentNumber <= 0))
			{
				error = NumberValidationCodeEnum.LayerOutOfRange;
				return false;
			}
			foreach (var mechanicalLayer in MechanicalLayers)
			{
				if (!Equals(mechanicalLayer, currentPairLayer.Top) &&
					!Equals(mechanicalLayer, currentPairLayer.Bottom) &&
					mechanicalLayer.IsInPair && mechanicalLayer.LayerNumber == currentNumber)
				{
					error = NumberValidationCodeEnum.LayerInUsed;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Rejects a number used by any other mechanical layer; with no mechanical layer focused
		/// everything passes.
		/// </summary>
		private bool ValidateMechLayerNumber(int newNumber)
		{
			var currentLayer = focusedLayer as MechanicalLayerViewModel;
			if (currentLayer == null) return true;

			foreach (var mechanicalLayer in MechanicalLayers)
			{
				if (!Equals(mechanicalLayer, currentLayer) && (mechanicalLayer.LayerNumber == newNumber))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Range check only, 1 to 1024.
		/// </summary>
		private bool ValidateMechanicalLayerAvailableNumber(int newNumber)
		{
			return newNumber > 0 && newNumber <= MaxMechanicalLayerNumber;
		}

		public ICommand ToggleLayerCommand
		{
			get
			{
				return toggleLayerCommand = toggleLayerCommand ?? new RelayCommand<object>(param =>
				{
					// With no parameter, the focused item is toggled.
					param = param ?? FocusedLayer;

					// Adapters toggle their whole group through the group setters, so the snapshot
					// cycle applies; single layers just flip, and a component pair flips each side
					// separately.
					if (param is SignalLayerCollectionTreeAdapter)
					{
						AreAnySignalLayersVisible = !AreAnySignalLayersVisible;
					}
					else if (param is SignalAndPlaneLayerViewModel)
					{
						var toggle = (SignalAndPlaneLayerViewModel)param;
						toggle.IsVisible = !toggle.IsVisible;
					}
					else if (param is ComponentLayerSourceCollectionTreeAdapter)
					{
						AreAnyComponentLayersVisible = !AreAnyComponentLayersVisible;
					}
					else if (param is ComponentLayerViewModel)
					{
						var toggle = (ComponentLayerViewModel)param;
						toggle.Top.IsVisible = !toggle.Top.IsVisible;
						toggle.Bottom.IsVisible = !toggle.Bottom.IsVisible;
					}
					else if (param is MechanicalLayerCollectionTreeAdapter)
					{
						AreAnyMechanicalLayersVisible = !AreAnyMechanicalLayersVisible;
					}
					else if (param is MechanicalLayerViewModel)
					{
						var toggle = (MechanicalLayerViewModel)param;
						toggle.IsVisible = !toggle.IsVisible;
					}
					else if (param is OtherLayerCollectionTreeAdapter)
					{
						AreAnyOtherLayersVisible = !AreAnyOtherLayersVisible;
					}
					else if (param is OtherLayerViewModel)
					{
						var toggle = (OtherLayerViewModel)param;
						toggle.IsVisible = !toggle.IsVisible;
					}
				});
			}
		}

		public ICommand LayerHotKeyCommand
		{
			get { return layerHotKeyCommand = layerHotKeyCommand ?? new RelayCommand<KeyEventArgs>(ProcessLayersKeyEvents); }
		}

		/// <summary>
		/// Keys not in the map, and digits past the last signal layer, are left unhandled;
		/// otherwise the target is focused, a signal layer target also flips visibility, and the
		/// Layers section is expanded.
		/// </summary>
		private void ProcessLayersKeyEvents(KeyEventArgs args)
		{
			if (ViewModelHelper.IsHotKeyCanNotBeProcessed(args.KeyboardDevice))
				return;

			object candidateForFocus = null;

			if (layersAndColorsActionMap.ContainsKey(args.Key))
			{
				candidateForFocus = layersAndColorsActionMap[args.Key]();
			}

			if (candidateForFocus != null)
			{
				LayerListService.FocusTo(candidateForFocus);
				if (candidateForFocus is SignalAndPlaneLayerViewModel)
				{
					var signalLayer = candidateForFocus as SignalAndPlaneLayerViewModel;
					signalLayer.IsVisible = !signalLayer.IsVisible;
				}
				if (!AreSectionsExpanded["Layers"])
				{
					AreSectionsExpanded["Layers"] = true;
					RaisePropertiesChanged(AreSectionsExplainedOptionName);
				}
				args.Handled = true;
			}
		}

		private void RefreshSystemColorsView()
		{
			SystemColorsView.Refresh();
		}

		/// <summary>
		/// Appends one view model per model color, then filters the default collection view by the
		/// current filterText.
		/// </summary>
		private void InitSystemColors()
		{
			foreach (var systemColor in model.SystemColors)
			{
				SystemColors.Add(new SystemColorViewModel(systemColor, messenger));
			}

			SystemColorsView = CollectionViewSource.GetDefaultView(SystemColors);
			SystemColorsView.Filter += (colorObj =>
			{
				if (string.IsNullOrEmpty(filterText))
					return true;
				// Case-insensitive substring match on Name; rows without a name, or of another
				// type, are hidden while a filter is set.
				return (colorObj as SystemColorViewModel)?.Name?.ToLower().Contains(FilterText.ToLower()) ?? false;
			});
		}

		public ICollectionView SystemColorsView { get; private set; }


		/// <summary>
		/// Reads true when any hideable color is visible; the setter applies the value to every
		/// color, whether it can be hidden or not.
		/// </summary>
		public bool AreAllSystemColorsVisible
		{
			get
			{
				return SystemColors.Any(systemColor => systemColor.CanBeHidden && systemColor.IsVisible);
			}
			set
			{
				PostponeBoardRefreshAndModify();

				foreach (var color in SystemColors)
				{
					color.IsVisible = value;
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		private void UpdateSystemColors()
		{
			foreach (var color in SystemColors)
			{
				color.Update();
			}

			RaisePropertyChanged("AreAllSystemColorsVisible");
			RaisePropertyChanged("GridColor");
		}

		public ICommand OpenVisibilityAdvancedSettingsCommand
		{
			get { return openVisibilityAdvancedSettingsCommand = openVisibilityAdvancedSettingsCommand ?? new SimpleCommand(OpenVisibilityAdvancedSettings); }
		}

		/// <summary>
		/// Opens the document preferences on the transparency tab; the parameter string's length
		/// goes along as the length argument.
		/// </summary>
		private void OpenVisibilityAdvancedSettings()
		{
			var client = (DXP.GlobalVars.Client as IProcessLauncher);
			client?.SendMessage(
				new StringBuilder(OpenVisibilityPanelCommand), new StringBuilder(OpenVisibilityPanelCommandParams),
				OpenVisibilityPanelCommandParams.Length,
				DXP.GlobalVars.Client.GetCurrentView());
		}

		private void RefreshObjectsVisibilityView()
		{
			ObjectsVisibilityView.Refresh();
		}

		/// <summary>
		/// The aggregate row is inserted first, and AllObjectVisibility later finds it by type with
		/// First, so every later lookup relies on this row existing.
		/// </summary>
		private void InitObjectsVisibility()
		{
			ObjectsVisibility.Add(new AllObjectsVisibilityViewModel(ObjectsVisibility, messenger));
			foreach (var visibility in model.ObjectsVisibility)
			{
				ObjectsVisibility.Add(new ObjectVisibilityViewModel(visibility, messenger));
			}

			ObjectsVisibilityView = CollectionViewSource.GetDefaultView(ObjectsVisibility);
			ObjectsVisibilityView.Filter += (visibilityObj =>
			{
				if (string.IsNullOrEmpty(filterText))
					return true;
				return (visibilityObj as ObjectVisibilityViewModel)?.Name?.ToLower().Contains(FilterText.ToLower()) ?? false;
			});
		}

		public ICollectionView ObjectsVisibilityView { get; private set; }

		/// <summary>
		/// Any child IsVisible change recomputes both aggregate properties.
		/// </summary>
		private void OnPropertyChanged(ObjectPropertyChangedMessage message)
		{
			if (message.PropertyName == "IsVisible")
			{
				RaisePropertyChanged("AreAllObjectVisibleDefined");
				RaisePropertyChanged("AreAllObjectVisible");
			}
		}

		/// <summary>
		/// Includes the aggregate row itself, and All over an empty list is true.
		/// </summary>
		public bool AreAllObjectVisibleDefined => ObjectsVisibility.All(x => x.IsVisible);

		public bool AreAllObjectVisible
		{
			get
			{
				return AllObjectVisibility.IsVisible;
			}
			// Follows the same three-state cycle as the layer groups, keyed by row name; the batch
			// update on the aggregate row groups the per-row changes, and EndBatchUpdate runs even
			// if restoring throws.
			set
			{
				PostponeBoardRefreshAndModify();
				bool oldValue = AreAllObjectVisible;
				bool sameState = ObjectsVisibility.All(x => x.IsVisible) || ObjectsVisibility.All(x => !x.IsVisible);

				if (!sameState)
				{
					StoreCurrentStateOfObjectVisibility();
				}

				try
				{
					AllObjectVisibility.BeginBatchUpdate();
					AllObjectVisibility.IsVisible = !AreAllObjectVisibleDefined || value;

					if (!oldValue && sameState)
					{
						RestoreCurrentStateOfObjectVisibility();
					}
				}
				finally
				{
					AllObjectVisibility.EndBatchUpdate();
				}

				CommitBoardRefreshAndModify();

				RaisePropertyChanged();
			}
		}

		private void RestoreCurrentStateOfObjectVisibility()
		{
			foreach (var viewModel in ObjectsVisibility.Where(x => !(x is AllObjectsVisibilityViewModel)))
			{
				var modelState = objectVisibilityStates.FirstOrDefault(x => x.Name == viewModel.Name);

				if (modelState != null)
				{
					viewModel.IsVisible = modelState.IsVisible;
				}
			}
		}

		private void StoreCurrentStateOfObjectVisibility()
		{
			objectVisibilityStates.Clear();

			foreach (var model in ObjectsVisibility.Where(x => !(x is AllObjectsVisibilityViewModel)))
			{
				objectVisibilityStates.Add(new ObjectVisibilityState(model.Name, model.IsVisible));
			}
		}

		private AllObjectsVisibilityViewModel AllObjectVisibility => (AllObjectsVisibilityViewModel)ObjectsVisibility.First(ov => ov is AllObjectsVisibilityViewModel);

		public ICommand ObjectVisibilityHotKeyCommand
		{
			get
			{
				return objectVisibilityHotKeyCommand = objectVisibilityHotKeyCommand ??
					new RelayCommand<KeyEventArgs>(args =>
					{
						if (ViewModelHelper.IsHotKeyCanNotBeProcessed(args.KeyboardDevice))
							return;

						if (viewOptionsActionMap.ContainsKey(args.Key))
						{
							viewOptionsActionMap[args.Key]();
							args.Handled = true;
						}
					});
			}
		}

		public ICommand ObjectVisibilityIncreaseCommand
		{
			get
			{
				return objectVisibilityIncreaseCommand = objectVisibilityIncreaseCommand ??
					new RelayCommand<ITransparentViewModel>(vm => ChangeTransparency(vm, 1));
			}
		}

		public ICommand ObjectVisibilityDecreaseCommand
		{
			get
			{
				return objectVisibilityDecreaseCommand = objectVisibilityDecreaseCommand ??
					new RelayCommand<ITransparentViewModel>(vm => ChangeTransparency(vm, -1));
			}
		}

		/// <summary>
		/// Moves in steps of 0.1 and clamps to 0 to 1; increase lowers Transparency. From 0.35 an
		/// increase gives 0.25, and from 0.05 it gives -0.05, which is clamped to 0.
		/// </summary>
		private void ChangeTransparency(ITransparentViewModel vm, int modification)
		{
			var newTransparency = vm.Transparency - 0.1f * modification;
			vm.Transparency = ViewModelHelper.Clamp(newTransparency, 0f, 1f);
		}

		private void UpdateObjectsVisibility()
		{
			foreach (var objectVisibility in ObjectsVisibility)
			{
				objectVisibility.Update();
			}

			RaisePropertyChanged("IsShowGrid");
		}

		/// <summary>
		/// Slider = round(ln(factor) * 256 / ln(100)): factor 1 gives 0, factor 10 gives 2.3026 *
		/// 55.59 = 128, and factor 100 gives 256. The setter inverts it, so slider 128 gives
		/// exp(128 / 55.59), which is 10.
		/// </summary>
		public double ThreeDBoardThicknessFactor
		{
			get
			{
				return Math.Round(Math.Log(model.ThreeDBoardThicknessFactor) * (ThreeDBoardThicknessSliderMaximum / Math.Log(MaxThreeDBoardThicknessFactor)));
			}
			set
			{
				model.ThreeDBoardThicknessFactor = Math.Exp(value / (ThreeDBoardThicknessSliderMaximum / Math.Log(MaxThreeDBoardThicknessFactor)));
				RaisePropertyChanged();
			}
		}

		public int ThreeDProjectionMode
		{
			get
			{
				return (int)model.ThreeDProjectionMode;
			}
			set
			{
				model.ThreeDProjectionMode = (ThreeDProjectionEnum)value;
				RaisePropertyChanged();
			}
		}

		public int ThreeDColorMode
		{
			get
			{
				return (int)model.ThreeDColorMode;
			}
			set
			{
				model.ThreeDColorMode = (ThreeDColorModeEnum)value;
				RaisePropertyChanged();
				RaisePropertyChanged("Is3DRealisticColors");
			}
		}

		/// <summary>
		/// Realistic colors is one of the ThreeDColorMode values; the ThreeDColorMode setter raises
		/// this too.
		/// </summary>
		public bool Is3DRealisticColors => model.ThreeDColorMode == ThreeDColorModeEnum.RealisticColors;

		private void RefreshThreeDLayersView()
		{
			ThreeDLayersView.Refresh();
		}

		/// <summary>
		/// Appends one view model per model 3D layer and filters the default view by name like the
		/// other lists.
		/// </summary>
		private void InitThreeDLayers()
		{
			foreach (var layer in model.ThreeDLayers)
			{
				ThreeDLayerViewModel viewModel = new ThreeDLayerViewModel(layer, messenger);
				// Copper 3D layers are listed but marked unavailable.
				if (layer is Copper3DLayer)
				{
					viewModel.Available = false;
				}
				ThreeDLayers.Add(viewModel);
			}

			ThreeDLayersView = CollectionViewSource.GetDefaultView(ThreeDLayers);
			ThreeDLayersView.Filter += (threeDLayerObj =>
			{
				if (string.IsNullOrEmpty(filterText))
					return true;
				return (threeDLayerObj as ThreeDLayerViewModel)?.Name?.ToLower().Contains(FilterText.ToLower()) ?? false;
			});
		}

		public ICollectionView ThreeDLayersView { get; private set; }

		public bool IsShow3DBodies
		{
			get
			{
				return model.IsShow3DBodies;
			}
			set
			{
				model.IsShow3DBodies = value;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Re-reads each 3D layer and raises the scalar 3D settings; the projection mode is raised
		/// on configuration change instead.
		/// </summary>
		private void Updated3DSettings()
		{
			foreach (var layer in ThreeDLayers)
			{
				layer.Update();
			}
			RaisePropertiesChanged("ThreeDBoardThicknessFactor", "ThreeDColorMode", "IsShow3DBodies");
		}

		/// <summary>
		/// Shown as 100 minus the model value: model 30 shows as 70, and writing 70 stores 30.
		/// </summary>
		public int DimmedObjectsFactor
		{
			get
			{
				return (PercentValue - model.DimmedObjectsFactor);
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.DimmedObjectsFactor = PercentValue - value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
				RaisePropertyChanged("DimmedObjectsFactorString");
			}
		}

		/// <summary>
		/// Writes accept only strings that convert to a percentage from 0 to 100; anything else is
		/// ignored and the value stays unchanged.
		/// </summary>
		public string DimmedObjectsFactorString
		{
			get { return ViewModelHelper.ConvertToPercentString(DimmedObjectsFactor); }
			set
			{
				int result;
				if (ViewModelHelper.TryConvertBackFromPercentString(value, out result, 0, PercentValue))
				{
					DimmedObjectsFactor = result;
				}
			}
		}

		/// <summary>
		/// Same inversion against 100 as DimmedObjectsFactor.
		/// </summary>
		public int HighlightedObjectsFactor
		{
			get
			{
				return (PercentValue - model.HighlightedObjectsFactor);
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.HighlightedObjectsFactor = PercentValue - value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
				RaisePropertyChanged("HighlightedObjectsFactorString");
			}
		}

		public string HighlightedObjectsFactorString
		{
			get { return ViewModelHelper.ConvertToPercentString(HighlightedObjectsFactor); }
			set
			{
				int result;
				if (ViewModelHelper.TryConvertBackFromPercentString(value, out result, 0, PercentValue))
				{
					HighlightedObjectsFactor = result;
				}
			}
		}

		/// <summary>
		/// Same inversion against 100 as DimmedObjectsFactor.
		/// </summary>
		public int MaskedObjectsFactor
		{
			get
			{
				return (PercentValue - model.MaskedObjectsFactor);
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.MaskedObjectsFactor = PercentValue - value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
				RaisePropertyChanged("MaskedObjectsFactorString");
			}
		}

		public string MaskedObjectsFactorString
		{
			get { return ViewModelHelper.ConvertToPercentString(MaskedObjectsFactor); }
			set
			{
				int result;
				if (ViewModelHelper.TryConvertBackFromPercentString(value, out result, 0, PercentValue))
				{
					MaskedObjectsFactor = result;
				}
			}
		}

		private void UpdateMaskAndDimSettings()
		{
			RaisePropertiesChanged("DimmedObjectsFactor", "DimmedObjectsFactorString", "HighlightedObjectsFactor", "HighlightedObjectsFactorString", "MaskedObjectsFactor", "MaskedObjectsFactorString");
		}

		/// <summary>
		/// These option setters share one pattern: the model write is wrapped in the
		/// partial-refresh flag, so the echoed visibility notification does not rebuild the layer
		/// lists.
		/// </summary>
		public bool IsShowTestPoints
		{
			get
			{
				return model.IsShowTestPoints;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsShowTestPoints = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsShowStatusInfo
		{
			get
			{
				return model.IsStatusInfo;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsStatusInfo = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsShowPadNets
		{
			get
			{
				return model.IsShowPadNets;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsShowPadNets = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsShowPadNumbers
		{
			get
			{
				return model.IsShowPadNumbers;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsShowPadNumbers = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsShowViaNets
		{
			get
			{
				return model.IsShowViaNets;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsShowViaNets = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsShowViaSpan
		{
			get
			{
				return model.IsShowViaSpan;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsShowViaSpan = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}


		public bool IsShowAllConnectionsInSingleLayerMode
		{
			get
			{
				return model.IsShowAllConnectionsInSingleLayerMode;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsShowAllConnectionsInSingleLayerMode = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsUseLayerColorsForConnectionDrawing
		{
			get
			{
				return model.IsUseLayerColorsForConnectionDrawing;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsUseLayerColorsForConnectionDrawing = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsRepeatedNetNamesonTracks
		{
			get
			{
				return model.IsRepeatedNetNamesonTracks;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsRepeatedNetNamesonTracks = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsNetColorOverride
		{
			get
			{
				return model.IsNetColorOverride;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsNetColorOverride = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		public bool IsShowSpecialStringsHandles
		{
			get
			{
				return model.IsShowSpecialStringsHandles;
			}
			set
			{
				ignoreUpdateLayerTabsNotification = true;
				model.IsShowSpecialStringsHandles = value;
				ignoreUpdateLayerTabsNotification = false;
				RaisePropertyChanged();
			}
		}

		/// <summary>
		/// Raised by Update so the option checkboxes re-read the model after external changes.
		/// </summary>
		private void UpdateAdditionalOptions()
		{
			RaisePropertiesChanged("IsShowTestPoints", "IsShowStatusInfo", "IsShowPadNets", "IsShowPadNumbers",
									"IsShowViaNets", "IsShowAllConnectionsInSingleLayerMode", "IsUseLayerColorsForConnectionDrawing",
									"IsRepeatedNetNamesonTracks", "IsNetColorOverride", "IsShowSpecialStringsHandles"
								  );
		}

		public void Dispose()
		{
			// Disposes only the model.
			model?.Dispose();
		}

		/// <summary>
		/// One snapshot entry for a layer, matched by ModelId on restore; the constructor's second
		/// argument is stored as the visibility.
		/// </summary>
		private class LayerModelState
		{
			public LayerModelState(uint modelId, bool isEnabled)
			{
				ModelId = modelId;
				IsVisible = isEnabled;
			}

			public uint ModelId { get; }

			public bool IsVisible { get; }
		}

		/// <summary>
		/// One snapshot entry for an object visibility row, matched by row name on restore.
		/// </summary>
		private class ObjectVisibilityState
		{
			public ObjectVisibilityState(string name, bool isVisible)
			{
				Name = name;
				IsVisible = isVisible;
			}

			public string Name { get; }

			public bool IsVisible { get; }
		}
	}
}

/*
 * Presents one transmission line of a stackup document as bindable properties: its geometry,
 * reference layers, calculation mode and electrical results. User edits go back through the
 * document's transmission line editor. Data comes in through UpdateFromSourceCore, which runs when
 * a matching aggregated stackup message arrives; it rebuilds the reference-layer and
 * calculation-mode choice lists, copies every value from the source and derives the edit and
 * display flags. Data goes out through the property setters, most of which call
 * UpdateSourceTransmissionLine; in Manual mode that method first writes the typed electrical
 * values into the cloned parameter object. The isUpdateFromSource flag, set between BeginUpdate
 * and EndUpdate, keeps width and gap changes from shifting the calculation mode while values are
 * being loaded, and validation annotations on the source are mapped back onto this view model's
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries.Wpf.ViewModels;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Messenger;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Wpf.Extensions;
using Melnotro.ImpedanceCalculator;
using Melnotro.LayerStackManager.Messages;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using Melnotro.LayerStackManager.UI.HelperClasses;
using Melnotro.LayerStackManager.Profiles;
using Melnotro.LayerStackManager.UI.Serializable;
using Melnotro.LayerStackManager.UI.Properties;


namespace Melnotro.LayerStackManager.UI.ViewModels
{
    /// <summary>
    /// Reads the source through its ITransmissionLineData view by explicit cast. It passes itself
    /// to the editor, so the editor sees this object's current field values rather than the
    /// source's.
    /// </summary>
    public class TransmissionLineViewModel : DocumentViewChildViewModelBase, ITransmissionLineData, IUpdatable
    {
        #region --- Constants ---
        /// <summary>
        /// Prefix of every view id built by GetViewId.
        /// </summary>
        public const string CViewId = "TransmissionLine";
        #endregion


        #region --- Constructor(s) ---
        /// <summary>
        /// The parent is kept for the base class and also for the integration notification at the
        /// end of each refresh. Setting ExternalValidationTarget ties this view model's external
        /// validation to the source line object.
        /// </summary>
        public TransmissionLineViewModel(DocumentViewChildViewModelBase documentChildViewModel, ITransmissionLine transmissionLine)
            : base(documentChildViewModel)
        {
            parentViewModel = documentChildViewModel;

            SourceTransmissionLine = transmissionLine;

            ValidationManager.ExternalValidationTarget = SourceTransmissionLine;
        }
        #endregion



        #region --- Factory methods ---
        /// <summary>
        /// Builds the view identifier for a line. With no id it gives "TransmissionLine.(Null)";
        /// otherwise it gives the prefix, a dot and the id's string form. ViewId calls it with the
        /// source line's id.
        /// </summary>
        public static string GetViewId(TransmissionLineId? transmissionLineId)
        {
            if (transmissionLineId == null)
            {
                return $"{CViewId}.(Null)";
            }

            return $"{CViewId}.{transmissionLineId}";
        }
        #endregion



        #region --- Common Properties/Methods ---
        public override string ViewId
        {
            get { return GetViewId(((ITransmissionLineData)SourceTransmissionLine).Id); }
        }

        /// <summary>
        /// Both services come from the document's service set and are null when that set is
        /// missing. The presence of Editor decides whether the line can be edited, and the list
        /// builders below only query StackupInfoService when Editor is present.
        /// </summary>
        private IStackupInfoService StackupInfoService
        {
            get { return Document.DocumentServices?.StackupInfoService; }
        }

        private ITransmissionLineEditor Editor
        {
            get { return Document.DocumentServices?.TransmissionLineEditor; }
        }
        #endregion



        #region --- Data Bound Properties ---
        /// <summary>
        /// Kept so that each refresh can notify it, when it is an IIntegrationDataSource, after the
        /// values change.
        /// </summary>
        private DocumentViewChildViewModelBase parentViewModel;

        /// <summary>
        /// True between BeginUpdate and EndUpdate. OnTraceWidthChanged and OnTraceGapChanged read
        /// it to tell a load from the source apart from a user edit.
        /// </summary>
        private bool isUpdateFromSource;
        #endregion



        #region --- Data Bound Properties: ITransmissionLine ---
        /// <summary>
        /// The document's line this view model mirrors, fixed for the object's lifetime. Id, the
        /// type flags, the coating data and CalculationError are read straight from it on every
        /// get, with no local copy.
        /// </summary>
        public ITransmissionLine SourceTransmissionLine { get; }

        public TransmissionLineId Id => ((ITransmissionLineData)SourceTransmissionLine).Id;

        public bool IsDifferential => ((ITransmissionLineData)SourceTransmissionLine).IsDifferential;

        public bool IsCoplanar => ((ITransmissionLineData)SourceTransmissionLine).IsCoplanar;

        public string TLTypeName => ((ITransmissionLineData)SourceTransmissionLine).TLTypeName;


        /// <summary>
        /// Each editable property below stores its value in a local field. Through the SetAndNotify
        /// callback it then asks UpdateSourceTransmissionLine to push the whole line to the editor.
        /// </summary>
        private bool isEnabled;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { this.SetAndNotify(ref isEnabled, value, nameof(IsEnabled), () => UpdateSourceTransmissionLine()); }
        }

        private bool hasPlating;
        public bool HasPlating
        {
            get { return hasPlating; }
            set { this.SetAndNotify(ref hasPlating, value, nameof(HasPlating), () => UpdateSourceTransmissionLine()); }
        }

        private bool useSolderMask;
        public bool UseSolderMask
        {
            get { return useSolderMask; }
            set { this.SetAndNotify(ref useSolderMask, value, nameof(UseSolderMask), () => UpdateSourceTransmissionLine()); }
        }

        private TLCalculationMode calcMode;
        public TLCalculationMode CalcMode
        {
            get { return calcMode; }
            set { this.SetAndNotify(ref calcMode, value, nameof(CalcMode), () => UpdateSourceTransmissionLine()); }
        }

        public string CalculationError => ((ITransmissionLineData)SourceTransmissionLine).CalculationError;

        private Guid? topRefLayerId;
        public Guid? TopRefLayerId
        {
            get { return topRefLayerId; }
            set { this.SetAndNotify(ref topRefLayerId, value, nameof(TopRefLayerId), () => UpdateSourceTransmissionLine()); }
        }

        private Guid? bottomRefLayerId;
        public Guid? BottomRefLayerId
        {
            get { return bottomRefLayerId; }
            set { this.SetAndNotify(ref bottomRefLayerId, value, nameof(BottomRefLayerId), () => UpdateSourceTransmissionLine()); }
        }

        /// <summary>
        /// Width and gap use their own callbacks because an edit to either can change CalcMode
        /// before the push.
        /// </summary>
        private LengthValue? traceWidth;
        public LengthValue? TraceWidth
        {
            get { return traceWidth; }
            set { this.SetAndNotify(ref traceWidth, value, nameof(TraceWidth), () => OnTraceWidthChanged()); }
        }

        public bool IsCoated => ((ITransmissionLineData)SourceTransmissionLine).IsCoated;

        public Guid? CoatedLayerId => ((ITransmissionLineData)SourceTransmissionLine).CoatedLayerId;

        private LengthValue? coatedHeight1;
        public LengthValue? CoatedHeight1
        {
            get { return coatedHeight1; }
            set { this.SetAndNotify(ref coatedHeight1, value, nameof(CoatedHeight1), () => UpdateSourceTransmissionLine()); }
        }

        private LengthValue? coatedHeight2;
        public LengthValue? CoatedHeight2
        {
            get { return coatedHeight2; }
            set { this.SetAndNotify(ref coatedHeight2, value, nameof(CoatedHeight2), () => UpdateSourceTransmissionLine()); }
        }

        private LengthValue? clearanceToPlane;
        public LengthValue? ClearanceToPlane
        {
            get { return clearanceToPlane; }
            set { this.SetAndNotify(ref clearanceToPlane, value, nameof(ClearanceToPlane), () => UpdateSourceTransmissionLine()); }
        }

        /// <summary>
        /// For a single-ended line in FromImpedanceAndWidth, a typed width switches straight to
        /// FromImpedanceAndGap. For a differential line in that mode, the change goes through
        /// MoveCalculationMode with switchOn false, which also lands on FromImpedanceAndGap. Other
        /// modes, and any change made while loading from the source, keep the mode. The push to the
        /// editor happens in every case.
        /// </summary>
        private void OnTraceWidthChanged()
        {
            if (!isUpdateFromSource)
            {
                if (!IsDifferential)
                {
                    if (CalcMode == TLCalculationMode.FromImpedanceAndWidth)
                    {
                        CalcMode = TLCalculationMode.FromImpedanceAndGap;
                    }
                }
                else
                {
                    if (CalcMode == TLCalculationMode.FromImpedanceAndWidth)
                    {
                        MoveCalculationMode(false, TLCalculationMode.FromImpedanceAndWidth);
                    }
                }
            }

            UpdateSourceTransmissionLine();
        }

        /// <summary>
        /// For differential lines, FromImpedanceAndGap changes only when switchOn is true, going to
        /// FromImpedanceAndTraceWidth if mode asks for it and to FromImpedanceAndWidth otherwise.
        /// From FromImpedanceAndWidth or FromImpedanceAndTraceWidth, false falls back to
        /// FromImpedanceAndGap and true jumps to the other of the two; any other current mode, such
        /// as Manual, is left alone. Single-ended lines are always set to FromImpedanceAndWidth or
        /// FromImpedanceAndGap.
        /// </summary>
        private void MoveCalculationMode(bool switchOn, TLCalculationMode mode)
        {
            if (IsDifferential)
            {
                switch (CalcMode)
                {
                    case TLCalculationMode.FromImpedanceAndGap:
                        if (switchOn)
                        {
                            CalcMode = (mode == TLCalculationMode.FromImpedanceAndTraceWidth) ? TLCalculationMode.FromImpedanceAndTraceWidth : TLCalculationMode.FromImpedanceAndWidth;
                        }
                        break;

                    case TLCalculationMode.FromImpedanceAndWidth:
                        CalcMode = switchOn ? TLCalculationMode.FromImpedanceAndTraceWidth : TLCalculationMode.FromImpedanceAndGap;
                        break;

                    case TLCalculationMode.FromImpedanceAndTraceWidth:
                        CalcMode = switchOn ? TLCalculationMode.FromImpedanceAndWidth : TLCalculationMode.FromImpedanceAndGap;
                        break;
                }
            }
            else
            {
                CalcMode = switchOn ? TLCalculationMode.FromImpedanceAndWidth : TLCalculationMode.FromImpedanceAndGap;
            }
        }

        /// <summary>
        /// A null stored factor reads back as positive infinity, so bindings never get null from
        /// this getter.
        /// </summary>
        private DimensionlessValue? etchFactor;
        public DimensionlessValue? EtchFactor
        {
            get
            {
                DimensionlessValue? result = etchFactor;

                return (result ?? new DimensionlessValue(double.PositiveInfinity, default(DimensionlessUnit)));
            }
            set { this.SetAndNotify(ref etchFactor, value, nameof(EtchFactor), () => UpdateSourceTransmissionLine()); }
        }

        /// <summary>
        /// Exposes the factor as its negated reciprocal. For example, setting 2 stores -1/2 = -0.5,
        /// and reading then gives -1/-0.5 = 2 again. Setting null or 0 stores positive infinity,
        /// whose negated reciprocal reads as -0.
        /// </summary>
        public DimensionlessValue? InvertEtchFactor
        {
            get
            {
                DimensionlessValue? value = EtchFactor;

                if (value != null)
                {
                    double inv = -1;

                    return (DimensionlessValue?)(inv / EtchFactor?.Value);
                }

                return (DimensionlessValue?)0.0;
            }
            set
            {
                if ((value != null) && (value.Value != (DimensionlessValue)0.0))
                {
                    double inv = -1;

                    EtchFactor = (DimensionlessValue?)(inv / value?.Value);
                }
                else
                {
                    EtchFactor = new DimensionlessValue(double.PositiveInfinity, default(DimensionlessUnit));
                }
            }
        }

        private LengthValue? traceGap;
        public LengthValue? TraceGap
        {
            get { return traceGap; }
            set { this.SetAndNotify(ref traceGap, value, nameof(TraceGap), () => OnTraceGapChanged()); }
        }

        /// <summary>
        /// For a differential line in FromImpedanceAndTraceWidth, a typed gap moves the mode back
        /// to FromImpedanceAndGap before the push. Single-ended lines and loads from the source
        /// keep their mode.
        /// </summary>
        private void OnTraceGapChanged()
        {
            if (!isUpdateFromSource && IsDifferential && (CalcMode == TLCalculationMode.FromImpedanceAndTraceWidth))
            {
                MoveCalculationMode(false, TLCalculationMode.FromImpedanceAndTraceWidth);
            }

            UpdateSourceTransmissionLine();
        }

        /// <summary>
        /// Holds the clone taken at each refresh. In Manual mode, UpdateSourceTransmissionLine
        /// writes the typed values into this object before calling the editor.
        /// </summary>
        private TLElectricParameters electricParameters;
        public TLElectricParameters ElectricParameters
        {
            get { return electricParameters; }
            private set { this.SetAndNotify(ref electricParameters, value, nameof(ElectricParameters)); }
        }

        /// <summary>
        /// After a refresh this holds Zdif for differential lines and Z otherwise. Its setter
        /// pushes like the other inputs, but only Manual mode copies it into ElectricParameters.
        /// </summary>
        private ElectricResistanceValue? impedance;
        public ElectricResistanceValue? Impedance
        {
            get { return impedance; }
            set { this.SetAndNotify(ref impedance, value, nameof(Impedance), () => UpdateSourceTransmissionLine()); }
        }

        /// <summary>
        /// Only a refresh sets this; bindings can only read it.
        /// </summary>
        private RelativePercentValue? impedanceError;
        public RelativePercentValue? ImpedanceError
        {
            get { return impedanceError; }
            private set { this.SetAndNotify(ref impedanceError, value, nameof(ImpedanceError)); }
        }

        private PropagationDelayValue? propagationDelay;
        public PropagationDelayValue? PropagationDelay
        {
            get { return propagationDelay; }
            set { this.SetAndNotify(ref propagationDelay, value, nameof(PropagationDelay), () => UpdateSourceTransmissionLine()); }
        }

        private ElectricInductancePerUnitLengthValue? inductance;
        public ElectricInductancePerUnitLengthValue? Inductance
        {
            get { return inductance; }
            set { this.SetAndNotify(ref inductance, value, nameof(Inductance), () => UpdateSourceTransmissionLine()); }
        }

        private ElectricCapacitancePerUnitLengthValue? capacitance;
        public ElectricCapacitancePerUnitLengthValue? Capacitance
        {
            get { return capacitance; }
            set { this.SetAndNotify(ref capacitance, value, nameof(Capacitance), () => UpdateSourceTransmissionLine()); }
        }

        private TLConfig tlconfig;
        public TLConfig TLConfig
        {
            get { return tlconfig; }
            private set { this.SetAndNotify(ref tlconfig, value, nameof(TLConfig)); }
        }

        /// <summary>
        /// These flags are derived in UpdateFromSourceCore and have private setters, so bindings
        /// can only read them.
        /// </summary>
        private bool canUseForSignal;
        public bool CanUseForSignal
        {
            get { return canUseForSignal; }
            private set { this.SetAndNotify(ref canUseForSignal, value, nameof(CanUseForSignal)); }
        }

        private bool canUseForSignalPlating;
        public bool CanUseForSignalPlating
        {
            get { return canUseForSignalPlating; }
            private set { this.SetAndNotify(ref canUseForSignalPlating, value, nameof(CanUseForSignalPlating)); }
        }

        private bool canUse;
        public bool CanUse
        {
            get { return canUse; }
            private set { this.SetAndNotify(ref canUse, value, nameof(CanUse)); }
        }

        private bool canEdit;
        public bool CanEdit
        {
            get { return canEdit; }
            private set { this.SetAndNotify(ref canEdit, value, nameof(CanEdit)); }
        }

        private bool canSelect;
        public bool CanSelect
        {
            get { return canSelect; }
            private set { this.SetAndNotify(ref canSelect, value, nameof(CanSelect)); }
        }

        private bool canEditIsEnabled;
        public bool CanEditIsEnabled
        {
            get { return canEditIsEnabled; }
            private set { this.SetAndNotify(ref canEditIsEnabled, value, nameof(CanEditIsEnabled)); }
        }

        private bool showIsEnabled;
        public bool ShowIsEnabled
        {
            get { return showIsEnabled; }
            private set { this.SetAndNotify(ref showIsEnabled, value, nameof(ShowIsEnabled)); }
        }

        /// <summary>
        /// Width, gap and impedance editability depend on CalcMode as well as on CanEdit; they are
        /// set at the end of UpdateFromSourceCore.
        /// </summary>
        private bool canEditWidth;
        public bool CanEditWidth
        {
            get { return canEditWidth; }
            set { this.SetAndNotify(ref canEditWidth, value, nameof(CanEditWidth)); }
        }

        private bool canEditGap;
        public bool CanEditGap
        {
            get { return canEditGap; }
            set { this.SetAndNotify(ref canEditGap, value, nameof(CanEditGap)); }
        }

        private bool canEditImpedance;
        public bool CanEditImpedance
        {
            get { return canEditImpedance; }
            set { this.SetAndNotify(ref canEditImpedance, value, nameof(CanEditImpedance)); }
        }

        /// <summary>
        /// Null when the line cannot be used; otherwise whatever the layer helper returns for the
        /// line's layer, either a brush or a resource key.
        /// </summary>
        private object layerBrushOrResourceKey;
        public object LayerBrushOrResourceKey
        {
            get { return layerBrushOrResourceKey; }
            set { this.SetAndNotify(ref layerBrushOrResourceKey, value, nameof(LayerBrushOrResourceKey)); }
        }

        private bool isFadedOut;
        public bool IsFadedOut
        {
            get { return isFadedOut; }
            set { this.SetAndNotify(ref isFadedOut, value, nameof(IsFadedOut)); }
        }
        #endregion



        #region --- Data Bound Properties: UI extensions ---
        /// <summary>
        /// Choice lists for the bindings. Because these properties have no setter, the lists are
        /// synchronized in place at each refresh rather than replaced.
        /// </summary>
        public ObservableCollection<ImpedanceRefLayerViewModel> AvailableTopRefLayers { get; } = new ObservableCollection<ImpedanceRefLayerViewModel>();

        public ObservableCollection<ImpedanceRefLayerViewModel> AvailableBottomRefLayers { get; } = new ObservableCollection<ImpedanceRefLayerViewModel>();

        public ObservableCollection<TLCalculationModeItem> AvailableCalculationModes { get; } = new ObservableCollection<TLCalculationModeItem>();
        #endregion



        #region --- Messenger handling ---
        /// <summary>
        /// Pairs with UnsubscribeMessenger, which removes the same handler.
        /// </summary>
        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            Messenger.Register<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<StackupDocumentAggregatedMessage>(this, OnStackupDocumentAggregatedMessage);
        }

        /// <summary>
        /// Messages for other documents are dropped. A refresh follows if the batch holds a change
        /// to a line on the same stack and profile (on any layer), any layer change, any change to
        /// a stack's layer collection, or a change to this line's impedance profile.
        /// </summary>
        private void OnStackupDocumentAggregatedMessage(StackupDocumentAggregatedMessage message)
        {
            if (message.DocumentId != ((IStackupDocumentData)Document).DocumentId)
            {
                return;
            }

            if (message.GetTransmissionLineMessages<TransmissionLineChangedMessage>().Any(m => (m.TransmissionLineId.StackId == Id.StackId) && (m.TransmissionLineId.ProfileId == Id.ProfileId))
                || message.GetLayerMessages<LayerChangedMessage>().Any()
                || message.GetStackMessages<LayerCollectionChangedMessage>().Any()
                || message.GetImpedanceProfileMessages<ImpedanceProfileChangedMessage>().Any(m => m.ImpedanceProfileId == Id.ProfileId))
            {
                UpdateFromSource();
            }
        }
        #endregion



        #region --- IUpdatable implementation ---
        /// <summary>
        /// Only sets the flag; EndUpdate clears it and raises Updated.
        /// </summary>
        public void BeginUpdate()
        {
            isUpdateFromSource = true;
        }

        public void EndUpdate()
        {
            isUpdateFromSource = false;

            OnUpdated();
        }

        /// <summary>
        /// Raised at the end of every refresh, including one that stops early because the line is
        /// no longer in the stackup.
        /// </summary>
        public event EventHandler Updated;
        protected virtual void OnUpdated()
        {
            Updated?.Invoke(this, EventArgs.Empty);
        }
        #endregion



        #region --- Own methods ---
        /// <summary>
        /// True while the document's stackup still holds a line under this id. A refresh after the
        /// line is removed therefore leaves the last values in place.
        /// </summary>
        private bool IsValidSourceObject()
        {
            return Document.Stackup.TransmissionLines.ContainsKey(((ITransmissionLineData)SourceTransmissionLine).Id);
        }

        /// <summary>
        /// Everything runs between BeginUpdate and EndUpdate, with EndUpdate in the finally block.
        /// That way the flag is cleared and Updated is raised even when a step throws or returns
        /// early.
        /// </summary>
        protected override void UpdateFromSourceCore(bool initializing)
        {
            BeginUpdate();

            try
            {
                base.UpdateFromSourceCore(initializing);

                if (!IsValidSourceObject())
                {
                    return;
                }

                // The lists are rebuilt before the values below are copied. They therefore use the
                // selected reference layers and mode left from the previous refresh.
                UpdateAvailableRefLayersFromSource();
                UpdateAvailableCalcModesFromSource();

                IsEnabled = ((ITransmissionLineData)SourceTransmissionLine).IsEnabled;
                HasPlating = ((ITransmissionLineData)SourceTransmissionLine).HasPlating;
                UseSolderMask = ((ITransmissionLineData)SourceTransmissionLine).UseSolderMask;
                CalcMode = ((ITransmissionLineData)SourceTransmissionLine).CalcMode;

                TopRefLayerId = ((ITransmissionLineData)SourceTransmissionLine).TopRefLayerId;
                BottomRefLayerId = ((ITransmissionLineData)SourceTransmissionLine).BottomRefLayerId;

                TraceWidth = ((ITransmissionLineData)SourceTransmissionLine).TraceWidth;

                EtchFactor = ((ITransmissionLineData)SourceTransmissionLine).EtchFactor;

                TraceGap = ((ITransmissionLineData)SourceTransmissionLine).TraceGap;

                CoatedHeight1 = ((ITransmissionLineData)SourceTransmissionLine).CoatedHeight1;
                CoatedHeight2 = ((ITransmissionLineData)SourceTransmissionLine).CoatedHeight2;
                ClearanceToPlane = ((ITransmissionLineData)SourceTransmissionLine).ClearanceToPlane;

                // The clone becomes the working object that manual edits are written into.
                ElectricParameters = ((ITransmissionLineData)SourceTransmissionLine).ElectricParameters.Clone();

                ImpedanceError = ((ITransmissionLineData)SourceTransmissionLine).ImpedanceError;

                // Impedance, delay, inductance and capacitance are read from the clone just
                // assigned, not from the source directly.
                Impedance = ((ITransmissionLineData)SourceTransmissionLine).IsDifferential ? ElectricParameters.Zdif : ElectricParameters.Z;
                PropagationDelay = ElectricParameters.TP;
                Inductance = ElectricParameters.L;
                Capacitance = ElectricParameters.C;

                TLConfig = SourceTransmissionLine.TLConfig;

                // Without an editor, both answers are false.
                CanUseForSignal = Editor?.CanUseForSignal(Id) ?? false;
                CanUseForSignalPlating = Editor?.CanUseForSignalPlating(Id) ?? false;

                CanUse = CanUseForSignal;
                // Example: a usable but disabled line with an editor present gets CanEdit false
                // and CanEditIsEnabled true, so only the enable switch stays editable, and
                // IsFadedOut is true.
                CanEdit = CanUseForSignal && IsEnabled && (Editor != null);
                CanEditIsEnabled = CanUseForSignal && (Editor != null);
                ShowIsEnabled = CanUseForSignal;

                // Width is locked while the mode computes the width. Gap is locked for
                // single-ended lines and while the mode computes the trace width. Impedance is
                // editable only in Manual mode.
                CanEditWidth = CanEdit && (CalcMode != TLCalculationMode.FromImpedanceAndWidth);
                CanEditGap = CanEdit && SourceTransmissionLine.IsDifferential && (CalcMode != TLCalculationMode.FromImpedanceAndTraceWidth);
                CanEditImpedance = CanEdit && (CalcMode == TLCalculationMode.Manual);

                // The layer is looked up from the line's layer id within its stack, and its brush
                // is fetched only when the line is usable.
                var layer = Document.Stackup.GetLayer(new LayerId(Id.LayerId, Id.StackId));
                LayerBrushOrResourceKey = CanUse ? Helper.GetLayerBrushOrResourceKey(layer, DocumentViewModel.LayerBrushResourceKeyProvider)
                                                 : null;

                CanSelect = CanUseForSignal;
                IsFadedOut = !CanUse || (!IsEnabled);

                (parentViewModel as IIntegrationDataSource)?.NotifyIntegrationServices(null);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Each list starts with a null entry, followed by the service's candidates when an editor
        /// exists. A selected layer that the service no longer offers is appended from the stackup,
        /// if the stackup still has it, so the selection keeps a matching item.
        /// </summary>
        private void UpdateAvailableRefLayersFromSource()
        {
            if (!IsValidSourceObject())
            {
                return;
            }

            using (NewUpdateFromSourceScope())
            {
                var topLayers = new List<ILayer> { null };

                if (Editor != null)
                {
                    topLayers.AddRange(StackupInfoService.GetAvailableTopReferenceLayers(Id));
                }

                if (TopRefLayerId != null)
                {
                    // Matches on layer Id; the null entry never matches.
                    var topLayerExists = topLayers.Any(l => (l?.Id)?.Equals(TopRefLayerId) ?? false);
                    if (!topLayerExists)
                    {
                        var layer = Document.Stackup.GetLayer(new LayerId((Guid)TopRefLayerId, Id.StackId));
                        if (layer != null)
                        {
                            topLayers.Add(layer);
                        }
                    }
                }

                // Existing items are kept when they wrap the same layer instance, checked by
                // reference. Layers without an item get a new ImpedanceRefLayerViewModel.
                AvailableTopRefLayers.SynchronizeWith(topLayers,
                                                      (src, dst) => ReferenceEquals(src, dst.Layer),
                                                      src => new ImpedanceRefLayerViewModel(src));

                // The DisplayName change is raised on every item, reused or new, so reused items
                // re-read their names as well.
                foreach (var topLayer in AvailableTopRefLayers)
                {
                    topLayer.OnPropertyChanged(nameof(ImpedanceRefLayerViewModel.DisplayName));
                }

                // Same steps as above, for the bottom side.
                var bottomLayers = new List<ILayer> { null };

                if (Editor != null)
                {
                    bottomLayers.AddRange(StackupInfoService.GetAvailableBottomReferenceLayers(Id));
                }

                if (BottomRefLayerId != null)
                {
                    var bottomLayerExists = bottomLayers.Any(l => (l?.Id)?.Equals(BottomRefLayerId) ?? false);
                    if (!bottomLayerExists)
                    {
                        var layer = Document.Stackup.GetLayer(new LayerId((Guid)BottomRefLayerId, Id.StackId));
                        if (layer != null)
                        {
                            bottomLayers.Add(layer);
                        }
                    }
                }

                AvailableBottomRefLayers.SynchronizeWith(bottomLayers,
                                                         (src, dst) => ReferenceEquals(src, dst.Layer),
                                                         src => new ImpedanceRefLayerViewModel(src));

                foreach (var bottomLayer in AvailableBottomRefLayers)
                {
                    bottomLayer.OnPropertyChanged(nameof(ImpedanceRefLayerViewModel.DisplayName));
                }
            }
        }

        /// <summary>
        /// Without an editor the list holds only the current mode. Otherwise it holds the service's
        /// modes, with the current mode appended when it is not among them, so the selection always
        /// has a matching item.
        /// </summary>
        private void UpdateAvailableCalcModesFromSource()
        {
            if (!IsValidSourceObject())
            {
                return;
            }

            using (NewUpdateFromSourceScope())
            {
                var calcModes = new List<TLCalculationMode>();

                if (Editor != null)
                {
                    calcModes.AddRange(StackupInfoService.GetAvailableCalculationModes(Id));
                }

                if (!calcModes.Contains(CalcMode))
                {
                    calcModes.Add(CalcMode);
                }

                // Items are matched on their Value, so modes that stay in the list keep their item
                // objects.
                AvailableCalculationModes.SynchronizeWith(calcModes,
                                                          (src, dst) => (src == dst.Value),
                                                          src => new TLCalculationModeItem(src));
            }
        }

        /// <summary>
        /// Wraps the change in UpdateSource with a localized action label. In Manual mode, the
        /// typed delay, inductance, capacitance and impedance go into ElectricParameters first. A
        /// differential impedance is stored halved as Zo, so 100 becomes 50. The editor then
        /// receives this view model and reads the current values from it.
        /// </summary>
        private void UpdateSourceTransmissionLine()
        {
            UpdateSource(
                string.Format(Resources.UIAction_ChangeTransmissionLineProperty), 
                () => 
                    {
                        if (CalcMode == TLCalculationMode.Manual)
                        {
                            ElectricParameters.TP = PropagationDelay;
                            ElectricParameters.L = Inductance;
                            ElectricParameters.C = Capacitance;

                            if (IsDifferential)
                            {
                                ElectricParameters.Zo = Impedance * 0.5;
                            }
                            else
                            {
                                ElectricParameters.Z = Impedance;
                            }
                        }

                        Document.DocumentServices.TransmissionLineEditor.UpdateTransmissionLine(this);
                    });
        }
        #endregion



        #region --- ExternalValidate ---
        /// <summary>
        /// Starts from the source line's own annotations, then adds those on its electrical
        /// parameters under this view model's property names. Z and Zdif both map to Impedance, and
        /// TP, L and C map to PropagationDelay, Inductance and Capacitance. Annotations on any
        /// other parameter property are not carried over.
        /// </summary>
        protected override IValidationResult ExternalValidateCore()
        {
            var validationResult = new ValidationResult(Document.ValidationResult.ValidationContext,
                                                        Document.ValidationResult.GetAnnotationsForTarget(SourceTransmissionLine));

            foreach (var annotation in Document.ValidationResult.GetAnnotationsForTarget(((ITransmissionLineData)SourceTransmissionLine).ElectricParameters))
            {
                switch (annotation.PropertyName)
                {
                    case nameof(TLElectricParameters.Z):
                    case nameof(TLElectricParameters.Zdif):
                        validationResult.Annotations.Add(new ValidationAnnotation(this, "Impedance", annotation.Content, annotation.Severity));
                        break;

                    case nameof(TLElectricParameters.TP):
                        validationResult.Annotations.Add(new ValidationAnnotation(this, "PropagationDelay", annotation.Content, annotation.Severity));
                        break;

                    case nameof(TLElectricParameters.L):
                        validationResult.Annotations.Add(new ValidationAnnotation(this, "Inductance", annotation.Content, annotation.Severity));
                        break;

                    case nameof(TLElectricParameters.C):
                        validationResult.Annotations.Add(new ValidationAnnotation(this, "Capacitance", annotation.Content, annotation.Severity));
                        break;
                }
            }

            return validationResult;
        }
        #endregion

    }
}

/*
 * Holds the settings and results of one transmission line under an impedance profile: reference
 * layers, trace geometry, coating and clearance values, calculation mode, electrical parameters
 * and any calculation error. Whether it is differential or coplanar is read live from the Type of
 * the ImpedanceProfile passed to the constructor, so changing that profile's Type changes these
 * flags without touching the line. Setters go through SetAndNotify. The clone methods copy the
 * backing fields directly and take their own copies of the electrical parameters and the
 * configuration object.
 */
using System;

using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Data;
using Melnotro.ImpedanceCalculator;

namespace Melnotro.LayerStackManager.Implementation.DataModel
{
    internal class TransmissionLine : ObservableObject, ITransmissionLine
    {
        public TransmissionLine(ImpedanceProfile impedanceProfile, TransmissionLineId id)
        {
            ImpedanceProfile = impedanceProfile;
            Id = id;
        }

        /// <summary>
        /// Not exposed; a line is attached to a profile only through the constructor or
        /// Clone(ImpedanceProfile).
        /// </summary>
        private ImpedanceProfile ImpedanceProfile { get; }

        public TransmissionLineId Id { get; }

        /// <summary>
        /// True for Diff and CoplanarDiff; CoplanarDiff also makes IsCoplanar true, so both flags
        /// can hold at once.
        /// </summary>
        public bool IsDifferential => ImpedanceProfile.Type == ImpedanceProfileType.Diff || ImpedanceProfile.Type == ImpedanceProfileType.CoplanarDiff;

        /// <summary>
        /// True for Coplanar and CoplanarDiff, false for Diff and any other type.
        /// </summary>
        public bool IsCoplanar => ImpedanceProfile.Type == ImpedanceProfileType.Coplanar || ImpedanceProfile.Type == ImpedanceProfileType.CoplanarDiff;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { SetAndNotify(ref isEnabled, value); }
        }

        public bool HasPlating
        {
            get { return hasPlating; }
            set { SetAndNotify(ref hasPlating, value); }
        }

        public bool UseSolderMask
        {
            get { return useSolderMask; }
            set { SetAndNotify(ref useSolderMask, value); }
        }

        /// <summary>
        /// Null for either reference layer id means none is set; ElectricLayersToTopRef and
        /// ElectricLayersToBottomRef are stored separately and are not derived from these ids here.
        /// </summary>
        public Guid? TopRefLayerId
        {
            get { return topRefLayerId; }
            set { SetAndNotify(ref topRefLayerId, value); }
        }

        public Guid? BottomRefLayerId
        {
            get { return bottomRefLayerId; }
            set { SetAndNotify(ref bottomRefLayerId, value); }
        }

        public LengthValue? TraceWidth
        {
            get { return traceWidth; }
            set { SetAndNotify(ref traceWidth, value); }
        }

        public DimensionlessValue? EtchFactor
        {
            get { return etchFactor; }
            set { SetAndNotify(ref etchFactor, value); }
        }

        public LengthValue? TraceGap
        {
            get { return traceGap; }
            set { SetAndNotify(ref traceGap, value); }
        }

        public TLCalculationMode CalcMode
        {
            get { return calcMode; }
            set { SetAndNotify(ref calcMode, value); }
        }

        public TLElectricParameters ElectricParameters
        {
            get { return electricParameters; }
            set { SetAndNotify(ref electricParameters, value); }
        }

        public TLConfig TLConfig
        {
            get { return tlconfig; }
            set { SetAndNotify(ref tlconfig, value); }
        }


        public RelativePercentValue? ImpedanceError
        {
            get { return impedanceError; }
            set { SetAndNotify(ref impedanceError, value); }
        }

        public int? ElectricLayersToTopRef
        {
            get { return electricLayersToTopRef; }
            set { SetAndNotify(ref electricLayersToTopRef, value); }
        }

        public int? ElectricLayersToBottomRef
        {
            get { return electricLayersToBottomRef; }
            set { SetAndNotify(ref electricLayersToBottomRef, value); }
        }

        public string CalculationError
        {
            get { return calculationError; }
            set { SetAndNotify(ref calculationError, value); }
        }

        public string TLTypeName
        {
            get { return tltypeName; }
            set { SetAndNotify(ref tltypeName, value); }
        }

        /// <summary>
        /// A missing TLConfig counts as not coated; otherwise TLConfig.IsCoated decides.
        /// </summary>
        public bool IsCoated => tlconfig != null && tlconfig.IsCoated();


        public Guid? CoatedLayerId
        {
            get { return coatedLayerId; }
            set { SetAndNotify(ref coatedLayerId, value); }
        }

        public LengthValue? CoatedHeight1
        {
            get { return coatedHeight1; }
            set { SetAndNotify(ref coatedHeight1, value); }
        }

        public LengthValue? CoatedHeight2
        {
            get { return coatedHeight2; }
            set { SetAndNotify(ref coatedHeight2, value); }
        }
        public LengthValue? ClearanceToPlane
        {
            get { return clearanceToPlane; }
            set { SetAndNotify(ref clearanceToPlane, value); }
        }

        /// <summary>
        /// Keeps this Id but ties the copy to another profile, so its differential and coplanar
        /// flags follow that profile's Type.
        /// </summary>
        public TransmissionLine Clone(ImpedanceProfile impedanceProfile)
        {
            return CloneImpl(impedanceProfile, Id);
        }

        /// <summary>
        /// Keeps the same profile under a new id.
        /// </summary>
        public TransmissionLine Clone(TransmissionLineId id)
        {
            return CloneImpl(ImpedanceProfile, id);
        }

        /// <summary>
        /// Nullable value fields and strings are assigned as they are, while electricParameters and
        /// tlconfig are replaced by the results of their own Clone calls; a null tlconfig stays
        /// null, but electricParameters is cloned without a null check, so it has to be non-null
        /// here.
        /// </summary>
        private TransmissionLine CloneImpl(ImpedanceProfile impedanceProfile, TransmissionLineId id)
        {
            return new TransmissionLine(impedanceProfile, id)
            {
                bottomRefLayerId = bottomRefLayerId,
                calcMode = calcMode,
                calculationError = calculationError,
                electricLayersToTopRef = electricLayersToTopRef,
                electricLayersToBottomRef = electricLayersToBottomRef,
                electricParameters = electricParameters.Clone(),
                etchFactor = etchFactor,
                impedanceError = impedanceError,
                isEnabled = isEnabled,
                tlconfig = tlconfig?.Clone(),
                tltypeName = tltypeName,
                topRefLayerId = topRefLayerId,
                traceGap = traceGap,
                traceWidth = traceWidth,
                coatedHeight1 = coatedHeight1,
                coatedHeight2 = coatedHeight2,
                clearanceToPlane = clearanceToPlane,
                coatedLayerId = coatedLayerId,
                useSolderMask = useSolderMask,
                hasPlating = hasPlating
            };
        }

        /// <summary>
        /// Starts as a new instance, so a freshly built line has parameters for CloneImpl to clone.
        /// </summary>
        private TLElectricParameters electricParameters = new TLElectricParameters();

        private bool isEnabled;

        private bool hasPlating;

        private bool useSolderMask;

        private Guid? topRefLayerId;

        private Guid? bottomRefLayerId;

        private LengthValue? traceWidth;

        private DimensionlessValue? etchFactor;

        private LengthValue? traceGap;

        private TLCalculationMode calcMode;

        /// <summary>
        /// May be null, which both IsCoated and CloneImpl allow for.
        /// </summary>
        private TLConfig tlconfig;

        private RelativePercentValue? impedanceError;

        private int? electricLayersToTopRef;

        private int? electricLayersToBottomRef;

        private string calculationError;

        private string tltypeName;

        private Guid? coatedLayerId;

        private LengthValue? coatedHeight1;

        private LengthValue? coatedHeight2;

        private LengthValue? clearanceToPlane;
    }

}

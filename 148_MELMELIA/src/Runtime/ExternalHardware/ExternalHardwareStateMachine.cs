/*
 * Abstract base that makes subclasses reach their external hardware only in a fixed order.
 * Initialise moves Shutdown to Initialised, then SetSafeValues or LoadPinValue registers output
 * changes, PreloadData builds them and ApplyChanges sends them, which ends in SteadyState. Reads
 * are tracked apart in ReadState: NotifyRead marks pins, Read does the scan, and only then does
 * ReadPin return real levels. Each public method checks State, calls its protected Do hook and
 * then moves State on, throwing CircuitException on a call out of order.
 */
namespace MELMELIA.Runtime.ExternalHardware {
    using MELMELIA.Common;
    using MELMELIA.ConnectionTest;
    using MELMELIA.Hwif;
    using MELMELIA.NetClasses;
    using MELMELIA.Runtime.BitCode;
    using MELMELIA.Runtime.Circuit;
    using MELMELIA.Runtime.Output;

    [ProtoBuf.ProtoContract( ImplicitFields = ProtoBuf.ImplicitFields.AllFields, AsReferenceDefault = true )]
    public abstract class ExternalHardwareStateMachine {
        /// <summary>
        /// Aliases share the value they are set to, so a state stored as Released compares equal to
        /// Shutdown.
        /// </summary>
        public enum HardwareState {
            Shutdown,
            Initialised,
            SteadyState,
            ChangesRegistered,
            ChangesPending,

            // Names other parts use for the values above
            NotInitialised = Shutdown,
            Uninitialised = Shutdown,
            FILL = ChangesRegistered,
            APPLY = ChangesPending,
            Released = Shutdown,

            // States the XJEase runtime tests for that these machines do not enter
            InitialiseValidate,
            SafeState,
            Tristate,
            Driven,
            Scanning,
            Scanned,
            Programmed,
            NextWriteData,
            ApplyChangesRequired,
            Unknown,
        }

        /// <summary>
        /// InProgress and ReadRequired both equal NewReadsRegistered, so any of the three means a
        /// read is pending.
        /// </summary>
        public enum ReadingState {
            NoReadPending,
            NewReadsRegistered,

            // Names the XJEase runtime uses for the value above
            InProgress = NewReadsRegistered,
            ReadRequired = NewReadsRegistered,
        }

        public abstract string Name { get; }

        abstract public bool CheckClass( BoardType type );

        //5 states; shutdown(state 0), initialised(1), SteadyState(2), Changes Registered(3), Changes Pending(4)
        // Shutdown - DataIn or DataOut RTBitCode created.  No changes can occur.
        // Initialised - Board exists in hardware.
        // SteadyState - DataIn or DataOut have been created, this cannot be done in ChangesRegistered or ChangesPending.
        // In SteadyState, Do Read and ReadPin are valid.
        // ChangesRegistered - LoadPinValue can be called to update entries in the latched output bitstrings.
        // ChangesPending - PreloadData has been called, new bitstreams are ready to be applied.
        // ApplyChanges can be called, copiying the datain or dataout bitstrings to the hardware.
        // DiscardChanges can be called to undo LoadPinValue calls.
        public HardwareState State { get; private set; }

        // Whether values have been read from the scan
        public ReadingState ReadState { get; private set; }

        public bool AvailableForTest { get; set; } = true;

        public bool Initialised {
            get { return State != HardwareState.Shutdown; }
        }

        /// <summary>
        /// When false, Read and ApplyChanges still call their Do hooks but do not add to ScanCount.
        /// </summary>
        protected virtual bool HwAccessEnabled { get; set; } = true;

        /// <summary>
        /// Only valid from Shutdown. The scan is counted even with hardware access disabled. After
        /// this, SetSafeValues is the only way into ChangesRegistered, because LoadPinValue rejects
        /// Initialised.
        /// </summary>
        public void Initialise( IOutputHandler outputHandler = null ) {
            if ( State != HardwareState.Shutdown ) {
                throw new CircuitException( "Shut state machine down before re-initialising." );
            }
            DoInitialisation( outputHandler );
            ScanCount++;
            State = HardwareState.Initialised;
        }

        protected abstract void DoInitialisation( IOutputHandler outputHandler = null );

        /// <summary>
        /// Unlike LoadPinValue, this is also accepted from Initialised, so it is how a freshly
        /// initialised machine first registers changes.
        /// </summary>
        public void SetSafeValues() {
            if ( State == HardwareState.Initialised || State == HardwareState.SteadyState || State == HardwareState.ChangesRegistered ) {
                DoSetSafeValues();
                State = HardwareState.ChangesRegistered;
            } else {
                throw new CircuitException( "SetSafeValues should be called from SteadyState, Initialised or ChangesRegistered." );
            }
        }

        protected abstract void DoSetSafeValues();

        /// <summary>
        /// Needs a pending read from NotifyRead. Clearing ReadState afterwards is what lets ReadPin
        /// return values.
        /// </summary>
        public void Read() {

            bool CanDoRead() {
                return ( State == HardwareState.SteadyState || State == HardwareState.ChangesRegistered ) && ReadState == ReadingState.NewReadsRegistered;
            }

            if ( !CanDoRead() ) {
                throw new CircuitException( "Read not valid in this state" );
            }

            DoRead();
            if ( HwAccessEnabled ) {
                ScanCount++;
            }
            ReadState = ReadingState.NoReadPending;
        }

        protected abstract void DoRead();

        /// <summary>
        /// Returns Unknown instead of throwing: for example, after NotifyRead but before Read, or
        /// while in Initialised or ChangesPending.
        /// </summary>
        public DriveValue ReadPin( IExternalPin p ) {

            bool CanReadPin() {
                return ( State == HardwareState.SteadyState || State == HardwareState.ChangesRegistered ) && ReadState == ReadingState.NoReadPending;
            }

            if ( CanReadPin() ) {
                return DoReadPin( p );
            }
            return DriveValue.Unknown;
        }

        /// <summary>
        /// Valid in any state. It drops a pending read without the state checks of DiscardChanges.
        /// </summary>
        public void ClearReadCache() {
            ReadState = ReadingState.NoReadPending;
            DoClearReadCache();
        }

        protected abstract void DoClearReadCache();

        protected abstract DriveValue DoReadPin( IExternalPin pin );

        /// <summary>
        /// From Shutdown this does nothing. From ChangesRegistered or ChangesPending it throws, so
        /// pending changes are never silently dropped.
        /// </summary>
        public void Shutdown() {

            void DisableOutputs() {
                DoDisableOutputs();
                // Must be registered and pending in order to preload data
                State = HardwareState.ChangesRegistered;
                PreloadData();
                // A HardwareException while applying is ignored, so DoShutdown still runs and
                // State still ends at Shutdown.
                try {
                    ApplyChanges();
                } catch ( HardwareException ) {
                }
            }

            if ( State == HardwareState.SteadyState || State == HardwareState.Initialised ) {
                DisableOutputs();
                DoShutdown();
                State = HardwareState.Shutdown;
            } else if ( State != HardwareState.Shutdown ) {
                throw new CircuitException( "Return to steady state (applychanges or discardchanges) before shutdown" );
            }
        }

        protected abstract void DoShutdown();

        /// <summary>
        /// Each call moves the machine to ChangesRegistered. Repeated calls keep adding to the same
        /// set of changes until PreloadData.
        /// </summary>
        public void LoadPinValue( IExternalPin pin ) {
            if ( State == HardwareState.SteadyState || State == HardwareState.ChangesRegistered ) {
                DoLoadPinValue( pin );
                State = HardwareState.ChangesRegistered;
            } else {
                throw new CircuitException( "LoadPinValue only valid in steady state or ChangesRegistered state" );
            }
        }

        /// <summary>
        /// Does not change State. It only sets ReadState so that Read becomes allowed.
        /// </summary>
        public void NotifyRead( IExternalPin pin ) {
            if ( State == HardwareState.SteadyState || State == HardwareState.ChangesRegistered ) {
                DoNotifyRead( pin );
                ReadState = ReadingState.NewReadsRegistered;
            } else {
                throw new CircuitException( "NotifyRead not valid in this state" );
            }
        }

        protected abstract void DoNotifyRead( IExternalPin pin );

        protected abstract void DoLoadPinValue( IExternalPin pin );

        /// <summary>
        /// Initialise adds one every time, and Read and ApplyChanges add one only while
        /// HwAccessEnabled. For example, Initialise, one apply and one read give 3.
        /// </summary>
        public int ScanCount { get; private set; }

        /// <summary>
        /// Also accepted in SteadyState when only a read is pending. Both State and ReadState are
        /// reset either way.
        /// </summary>
        public void DiscardChanges() {
            bool SomethingPending() {
                return State == HardwareState.ChangesRegistered || State == HardwareState.ChangesPending
                    || ReadState == ReadingState.NewReadsRegistered;
            }
            
            if ( !SomethingPending() ) {
                throw new CircuitException( "No changes to discard" );
            }
            DoDiscardChanges();
            State = HardwareState.SteadyState;
            ReadState = ReadingState.NoReadPending;
        }

        protected abstract void DoDiscardChanges();

        /// <summary>
        /// Must follow at least one LoadPinValue or SetSafeValues; ApplyChanges will then accept
        /// the result.
        /// </summary>
        public void PreloadData() {
            if ( State != HardwareState.ChangesRegistered ) {
                throw new CircuitException( "Need ChangesRegistered in order to preload changes" );
            }
            DoPreloadData();
            State = HardwareState.ChangesPending;
        }

        protected abstract void DoPreloadData();

        /// <summary>
        /// Only after PreloadData. Success returns to SteadyState, where new changes or reads can
        /// be registered.
        /// </summary>
        public void ApplyChanges() {
            if ( State != HardwareState.ChangesPending ) {
                throw new CircuitException( "No changes to apply" );
            }
            DoApplyChanges();
            if ( HwAccessEnabled ) {
                ScanCount++;
            }
            State = HardwareState.SteadyState;
        }

        protected abstract void DoApplyChanges();
        protected abstract void DoDisableOutputs();

        /// <summary>
        /// Skips all state checks and leaves State unchanged, so safe values can be loaded outside
        /// the normal sequence.
        /// </summary>
        public void LoadSafePinValue( IExternalPin p ) {
            DoLoadPinValue( p );
        }

        /// <summary>
        /// Called in a pair with RestoreHwAccess to stop and resume scan counting in Read and
        /// ApplyChanges.
        /// </summary>
        public void DisableHwAccess() {
            HwAccessEnabled = false;
        }

        public void RestoreHwAccess() {
            HwAccessEnabled = true;
        }
    }
}

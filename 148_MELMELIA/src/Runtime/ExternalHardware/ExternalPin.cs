/*
 * Generic base for a pin on an external board, tied through Hardware to a state machine of type T.
 * It keeps the pin's current and previous output value and enable flag. Setters change them and
 * pass the pin to the hardware, through LoadPinValue, which checks and moves the machine's state,
 * or through LoadSafePinValue for the safe variants. RevertValues and UpdatePrevValues roll back
 * or commit that one-step history. Reading goes NotifyRead, the machine's Read, then Read here.
 * IEEE 1149.6 AC operations are refused.
 */
namespace MELMELIA.Runtime.ExternalHardware {
    using System;
    using MELMELIA.Common;
    using MELMELIA.ConnectionTest;
    using MELMELIA.Hwif;
    using MELMELIA.NetClasses;
    using MELMELIA.Runtime.BitCode;
    using MELMELIA.Runtime.Circuit;
    using REPAlgorithms;
    using MELMELIA.Simulation;


    /// <summary>
    /// SkipConstructor means deserialised pins bypass the constructor. The ProtoIgnore members,
    /// Hardware and m_connTest, come back unset.
    /// </summary>
    [ProtoBuf.ProtoContract( ImplicitFields = ProtoBuf.ImplicitFields.AllFields, SkipConstructor = true, AsReferenceDefault = true )]
    public abstract class ExternalPin<T> : IExternalPin, IActivePin, MELMELIA.Common.IHasKey where T : ExternalHardwareStateMachine {

        protected readonly RTComponent m_component;
        protected readonly string m_pinNum;

        public abstract string Name { get; }
        public abstract string DisplayName { get; }

        public string HardwareName {
            get { return Hardware.Name; }
        }

        [ProtoBuf.ProtoIgnore]
        public ConnTestArray<CTPinInfo> m_connTest;

        public abstract bool IsOutputCapable { get; }

        public abstract bool IsOutputReady { get; }

        public abstract bool IsInputCapable { get; }

        public abstract bool IsInputReady { get; }

        public abstract bool IsBufferPin { get; }

        public abstract bool IsTristateOutputPin { get; }

        public abstract bool IsBidir { get; }
        public abstract bool  IsSelfMonitoringOutput { get; }
        public abstract bool IsAcPin { get; }
        public abstract bool CheckClass( BoardType type );
        public abstract void LiftProbe( bool lift );

        /// <summary>
        /// Must be assigned before SetEnable, an enabled SetOutput, Read or NotifyRead, since each
        /// of these calls into it.
        /// </summary>
        [ProtoBuf.ProtoIgnore]
        public T Hardware;

        /// <summary>
        /// Net is taken from simpleNet.SuperNet, so simpleNet must not be null.
        /// </summary>
        protected ExternalPin( RTSimpleNet simpleNet, RTComponent comp, string pinNum, bool isLimitedConcurrency ) {
            Net = simpleNet.SuperNet;
            SimpleNet = simpleNet;
            m_component = comp;
            m_pinNum = pinNum;
            IsLimitedConcurrencyPin = isLimitedConcurrency;
        }

        public RTNet Net { get; set; }

        public RTSimpleNet SimpleNet { get; }

        public RTCoupledNet CoupledNet { get; set; }

        public string PinNum { get { return m_pinNum; } }
        /// <summary>
        /// The explicit key is the pin number, the same value PinNum returns.
        /// </summary>
        string MELMELIA.Common.IHasKey.Key { get { return m_pinNum; } }

        public RTComponent Component { get { return m_component; } }
        public bool IsInterBoardConnectorPin { get { return false; } }

        public int ExternalPinIndex { get; set; }

        public bool SetOutput( bool val )
            => SetOutput( val, isSafeBitstream: false );

        /// <summary>
        /// Returns true only when the value changes, but the previous value is overwritten either
        /// way, and an enabled pin is passed to the hardware even when unchanged. For example, with
        /// output false, SetOutput(true) returns true, and a second SetOutput(true) returns false
        /// with both previous and current set to true. A disabled pin only records the value.
        /// </summary>
        private bool SetOutput( bool val, bool isSafeBitstream ) {
            bool retVal = true;
            if (m_outputValue == val) {
                retVal = false;
            }
            m_prevOutputVal = m_outputValue;
            m_outputValue = val;
            if ( IsEnabled ) {
                if ( isSafeBitstream ) {
                    Hardware.LoadSafePinValue( this );
                } else {
                    Hardware.LoadPinValue( this );
                }
            }
            return retVal;
        }

        public bool SetSafeOutput( bool val )
            => SetOutput( val, isSafeBitstream: true );


        /// <summary>
        /// EnsureOutputCompatible is only called when the output value actually changed.
        /// </summary>
        public bool SetCompatibleOutput( bool value, RTComponent testDevice ) {
            if ( !SetOutput( value ) ) {
                return false;
            }
            JtagChain.EnsureOutputCompatible( this, value, testDevice );
            return true;
        }


        public bool WhatWouldSetOutputReturn( bool val ) {
            return !( m_outputValue == val );
        }

        public bool SetEnable( bool enable )
            => SetEnable( enable, isSafeBitstream: false );

        /// <summary>
        /// Unlike SetOutput, an unchanged flag causes no hardware call. Enabling or disabling
        /// always calls the hardware, whatever the output value.
        /// </summary>
        private bool SetEnable( bool enable, bool isSafeBitstream ) {
            if ( IsEnabled == enable ) {
                return false;
            }
            IsEnabled = enable;
            if ( isSafeBitstream ) {
                Hardware.LoadSafePinValue( this );
            } else {
                Hardware.LoadPinValue( this );
            }
            return true;
        }

        public bool SetSafeEnable( bool enable )
            => SetEnable( enable, isSafeBitstream: true );

        /// <summary>
        /// Sets the fields directly with no hardware call. Because it goes through the IsEnabled
        /// setter, the previous enable flag is still recorded, but the previous output value is
        /// not.
        /// </summary>
        public void MarkTrstConstPinEnabled( bool constantValue ) {
            IsOutputtingTrstConst = true;
            IsEnabled = true;
            m_outputValue = constantValue;
        }

        public bool IsOutputtingTrstConst { get; private set; }

        public bool WhatWouldSetEnableReturn( bool enable ) =>
            IsEnabled != enable;

        private bool m_outputValue;
        private bool m_prevOutputVal;
        private bool m_isEnabled;
        private bool m_prevEnabled;

        /// <summary>
        /// The setter copies the old flag into m_prevEnabled first, so each set through the
        /// property keeps one step of history for RevertValues.
        /// </summary>
        public bool IsEnabled {
            get { return m_isEnabled; }
            private set {
                m_prevEnabled = m_isEnabled;
                m_isEnabled = value;
            }
        }

        /// <summary>
        /// Restores only the last recorded step. Calling it twice gives the same result as calling
        /// it once.
        /// </summary>
        public void RevertValues() {
            m_isEnabled = m_prevEnabled;
            m_outputValue = m_prevOutputVal;
        }

        public void UpdatePrevValues() {
            m_prevEnabled = m_isEnabled;
            m_prevOutputVal = m_outputValue;
        }

        /// <summary>
        /// The return value means "unknown", not success: true when the hardware gives Unknown,
        /// with value left false. For example, a scanned Zero gives value false and a return of
        /// false.
        /// </summary>
        public bool Read( out bool value ) {
            value = false;
            DriveValue result = Hardware.ReadPin( this );
            if ( result == DriveValue.Unknown ) {
                return true;
            }
            if ( result == DriveValue.One ) {
                value = true;
            } else {
                value = false;
            }
            return false;
        }

        public bool IsAcReadable { get { return false; } }
        public bool IsAcInputReady { get { return false; } }

        public bool IsLimitedConcurrencyPin {  get;  }

        public bool ReadACReceiverVal( out bool value ) { throw new InvalidOperationException( "Exernal pins do not support direct 1149.6 operation" ); }

        public bool SetDefaultInputValue( bool value ) { throw new InvalidOperationException( "Exernal pins do not support direct 1149.6 operation" ); }
        public void NotifyRead() {
            Hardware.NotifyRead( this );
        }

        public bool ReadOutput() {
            return m_outputValue;
        }

        public void SetACMode( CTMode mode ) {
            if ( mode == CTMode.AC ) {
                throw new InvalidOperationException( "External hardware does not support direct IEEE Std 1149.6 AC testing on its pins" );
            }
        }

        public ConnTestArray<CTPinInfo> ConnTest { get { return m_connTest; } set { m_connTest = value; } }

        /// <summary>
        /// Reports only the latched value, never Unknown, whether or not the pin is enabled.
        /// </summary>
        public DriveValue OutputValue {
            get {
                if ( m_outputValue ) {
                    return DriveValue.One;
                } 
                return DriveValue.Zero;
            }
        }

        public override string ToString() {
            return DisplayName;
        }
    }
}

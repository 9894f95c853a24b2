/*
 * Applies XJEase set-default and reset-default requests to individual pins. SetDefault registers a
 * constant provider on each pin's net, then builds a one-pin set statement for each value other
 * than Z. ResetDefault restores the net's constant value and builds the same kind of statement
 * from it. The statements that the circuit query reports as writeable are sent together as one set
 * line at the given location. The others produce warnings whose ids depend on whether the JTAG
 * chain is dynamic.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.Errors;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Runtime.Output;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime
{
    public class TargetSetDefault : ITargetSetDefaultStatements
    {
        private readonly ITargetSetStatements m_setStatements;
        private readonly ITargetCircuitQuery m_targetCircuitQuery;
        private readonly IRuntimeCircuitQuery m_circuitQuery;
        private readonly IRuntimeJtag m_runtimeJtag;
        private readonly IRuntimeIo m_io;

        /// <summary>
        /// When true, each non-Z default also emits SetDefaultOverrideNotSupported, unless the
        /// component suppresses warnings.
        /// </summary>
        public bool WarnIfSetDefaultCalled { get; set; }

        internal TargetSetDefault(ITargetSetStatements setStatements, ITargetCircuitQuery targetCircuitQuery, IRuntimeCircuitQuery circuitQuery, IRuntimeJtag runtimeJtag, IRuntimeIo runtimeIo)
        {
            m_setStatements = setStatements;
            m_circuitQuery = circuitQuery;
            m_targetCircuitQuery = targetCircuitQuery;
            m_runtimeJtag = runtimeJtag;
            m_io = runtimeIo;
        }

        #region ITargetSetDefaultStatements Members

        public void SetDefault(IEnumerable<SetDefaultStatement> defaultSetStatements, FileLocation location)
        {
            List<SetStatement> setStatements = new List<SetStatement>();
            foreach (SetDefaultStatement defaultSetStatement in defaultSetStatements)
            {
                IActivePin pin = m_circuitQuery.FindPin(defaultSetStatement.PinRef.Value);
                IntValue defaultValue = defaultSetStatement.IntValue;
                // A default(IntValue) skips this check; any number above 1 is rejected as a
                // default.
                if (defaultValue != default(IntValue) && defaultValue.Value > 1)
                    throw new XJEaseRuntimeException(String.Format("Invalid default value of {0} for pin {1}.", defaultValue.Value, pin));

                DriveValue defaultDriveValue = defaultSetStatement.Value;
                // The provider is registered before the Z check, so a Z default is still recorded
                // on the net.
                SetProviderOnPins(pin, defaultDriveValue);

                // A Z default only changes the net's provider and produces no set statement.
                if (defaultSetStatement.Value != DriveValue.Z)
                {
                    SetStatement setStatement = CreateStatement(pin, defaultValue, defaultSetStatement.Value == DriveValue.I);
                    if (IsWriteable(setStatement))
                        setStatements.Add(setStatement);
                    else
                        EmitWarning(setStatement.Bus, defaultDriveValue);

                    if (WarnIfSetDefaultCalled && !setStatement.Bus.Component.SuppressWarnings)
                        m_io.Output.EmitWarning(new Warning(WarningId.SetDefaultOverrideNotSupported));
                }
            }

            // All writeable pins are applied together in one set line, and nothing is sent when
            // there are none.
            if (setStatements.Count > 0)
                m_setStatements.SetStatementsLine(setStatements, location);
        }

        #endregion

        public void ResetDefault(IEnumerable<StringValue> pinRef, FileLocation location)
        {
            IActivePin[] pins = pinRef.Select(p => m_circuitQuery.FindPin(p.Value)).ToArray();

            List<SetStatement> setStatements = new List<SetStatement>();
            foreach(IActivePin pin in pins)
            {
                // The reset comes first, so ConstantValue reflects the restored default.
                pin.Net.ResetDefaultToConstantValue();
                DriveValue driveValue = pin.Net.ConstantValue;
                if (driveValue != DriveValue.Z)
                {
                    // L maps to 0 and H to 1; any other value gives null, which CreateStatement
                    // turns into default(IntValue).
                    IntValue? value = GetDriveValueForSetStatement(driveValue);
                    SetStatement setStatement = CreateStatement(pin, value, driveValue == DriveValue.I);
                    if (IsWriteable(setStatement))
                        setStatements.Add(setStatement);
                    else
                        EmitWarning(setStatement.Bus, driveValue);
                }
            }

            if (setStatements.Count > 0)
                m_setStatements.SetStatementsLine(setStatements, location);
        }

        private void SetProviderOnPins(IActivePin pin, DriveValue value)
        {
            RTConstantProvider provider = new RTConstantProvider(pin, value, ConstProviderPriority.SetDefaultXJEase);
            pin.Net.SetDefaultFromXJEase(provider);
        }

        private SetStatement CreateStatement(IActivePin pin, IntValue? value, bool isInput)
        {
            // The pin may be on a component which is part of a child circuit on an assey, so we take the BusPinRef
            // and create a runtime bus from the full hierarchical BusPinRef. Pinsets are not possible on input pins
            // so we can create it using only the first BusPinRef.
            RTBoard board = pin.Component.Board;
            BusPinRef busPinRef = BusPinRef.CreateBusPinRef(board.Name, pin.Component.Reference, pin.PinNum);
            // The following RuntimeBus object is created only to be able to construct the new type of BusRef object
            BusPinRef[] busPinRefs = new[] { busPinRef };

            // We are basically creating a runtime definition Bus from some random pin, but to be safe we must avoid 
            // interfering with the Net bus choices
            DefaultOverrideRuntimeBus runtimeBus = new DefaultOverrideRuntimeBus(pin.DisplayName, pin.Component.Board.Circuit, pin.Component, busPinRefs);
            SetAccessType setAccessType = isInput ? SetAccessType.Input : SetAccessType.Drive;

            // A missing value becomes default(IntValue), which IsWriteable treats as a plain input
            // request.
            IntValue setValue = value ?? default(IntValue);

            SetStatement setStatement = new SetStatement(setAccessType, new BusRef(runtimeBus), setValue);
            return setStatement;
        }

        private bool IsWriteable(SetStatement setStatement)
        {
            // An input with no value is checked against the input marker value; every other case
            // checks the actual value.
            BusRef busRef = new BusRef(setStatement.Bus);
            // Use true native boolean operator comparison rather than IntValue.IntEq()
            if (setStatement.Value == default(IntValue) && setStatement.Type == SetAccessType.Input)
                return m_targetCircuitQuery.Writeable(busRef, InputWriteValue.Instance);
            else
                return m_targetCircuitQuery.Writeable(busRef, setStatement.Value);
        }

        private void EmitWarning(RuntimeBus bus, DriveValue value)
        {
            // Dynamic chains use the "InProfile" warning ids, and single chains use the plain
            // ones.
            if (m_runtimeJtag.IsDynamicChain)
                EmitWrongProfileSubChainWarning(bus, value);
            else
                EmitSingleChainWarning(bus, value);
        }

        private void EmitSingleChainWarning(RuntimeBus bus, DriveValue value)
        {
            EmitWarnings(bus, value, WarningId.UnableToDriveDefault, WarningId.UnableToDisableForDefault);
        }

        private void EmitWrongProfileSubChainWarning(RuntimeBus bus, DriveValue value)
        {
            EmitWarnings(bus, value, WarningId.UnableToDriveDefaultInProfile, WarningId.UnableToDisableForDefaultInProfile);
        }

        private void EmitWarnings(RuntimeBus bus, DriveValue value, WarningId driveWarning, WarningId inputWarning)
        {
            RTComponent component = bus.Component;
            if (component.SuppressWarnings)
                return;

            // When the bus has no first pin, "??" stands in for both the pin name and the line
            // name.
            IActivePin pin = bus[0];
            string pinName, lineName;
            if (pin != null)
            {
                RTNet net = pin.Net;
                pinName = pin.DisplayName;
                lineName = net.DisplayName;
            }
            else
            {
                pinName = "??";
                lineName = "??";
            }

            // Input requests name only the pin and line, while drive requests also include the
            // formatted drive value.
            Warning warning = (value == DriveValue.I) ? new Warning(inputWarning, m_io.Stack.GetCurrentLocation(), pinName, lineName)
                : new Warning(driveWarning, m_io.Stack.GetCurrentLocation(), value.GetOutputFormat(), pinName, lineName);

            m_io.Output.EmitWarning(warning);
        }

        private IntValue? GetDriveValueForSetStatement(DriveValue value)
        {
            switch (value)
            {
                case DriveValue.L:
                    return new IntValue(0);
                case DriveValue.H:
                    return new IntValue(1);
                default:
                    return null;
            }
        }
    }
}

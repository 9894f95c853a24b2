/*
 * Represents one component pin at run time. It holds the pin's scan cells (input, output, control,
 * AC select and AC input), its nets and its BSDL data. The capability properties depend only on
 * which scan cells are present and whether the component is in the chain. Drive, enable and read
 * calls are forwarded to the JtagChain given through SetJtagChain, so that call must come first or
 * they throw NullReferenceException. Protobuf serializes the pin by reference; the chain and the
 * connection-test array are skipped, and the private constructor rebuilds the array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using MELMELIA.Collections;
using MELMELIA.ConnectionTest;
using MELMELIA.Diagnostics;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;

namespace MELMELIA.Runtime.Circuit
{
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic, AsReferenceDefault = true)]
	public class RTPin : IActivePin, IHasKey, IEquatable<RTPin>
	{
		readonly RTComponent m_component;
		readonly string m_pinNum;
		readonly string m_displayName;
		readonly RTSimpleNet m_simpleNet;
		readonly bool m_isAcPin;
		[ProtoIgnore]
		JtagChain m_jtagChain;

		//Run-time operation version of this - ensures it gets initialized for cases where the board is remade from xjb files
		[ProtoIgnore]
		readonly ConnTestArray<CTPinInfo> m_connTest;

		public RTComponent Component => m_component;
		public string PinNum => m_pinNum;
		string IHasKey.Key => m_pinNum;
		public string Name => Bsdl.Name;
		public string DisplayName => m_displayName;
		public RTPin GroupedPin { get; internal set; }

		public readonly PinBsdlInfo Bsdl;
		public readonly NCPinType Type;

		public readonly RTCell ScanCellI;
		public readonly RTOutputCell ScanCellO;
		public readonly RTCell ScanCellC;
		public readonly RTCell ScanCellACSel;
		public readonly RTCell ScanCellI_AC;
		public readonly bool IsAcReadableBidir;

		
		
		public RTNet Net { get; set; }
		public RTCoupledNet CoupledNet { get; set; }
		public RTSimpleNet SimpleNet => m_simpleNet;
		public bool HasCommonControl => ScanCellC != null && ScanCellC.IsCommonControl;
		/// <summary>
		/// A bidirectional pin has one scan cell object acting as both input and output, and that
		/// cell's function is Control.
		/// </summary>
		public bool IsBidir => ScanCellI != null && ScanCellO == ScanCellI && ScanCellI.Function == NCCellFunction.Control;
		public bool IsSelfMonitoringOutput => ScanCellO != null && ScanCellO.IsSelfMonitoringOutput;
		public bool IsAcBidir => ScanCellI_AC != null && ScanCellI_AC.Function == NCCellFunction.Control;
		public bool IsAcReadable =>ScanCellI_AC != null;
		public bool IsAcInputReady => IsAcReadable && Component.InChain;
		public bool IsOutputCapable => ScanCellO != null;
		public bool IsOutputReady => IsOutputCapable && Component.InChain;
		/// <summary>
		/// A self-monitoring output counts as an input only when a control cell is also present, so
		/// a buffer output alone cannot be read back this way.
		/// </summary>
		public bool IsInputCapable => ScanCellI != null || ScanCellI_AC != null || (ScanCellO != null &&  ScanCellO.IsSelfMonitoringOutput && ScanCellC != null);
		public bool IsInputReady => IsInputCapable && Component.InChain;
		/// <summary>
		/// Whether a control cell exists is what separates a plain buffer output from a tristate
		/// output.
		/// </summary>
		public bool IsBufferPin => ScanCellO != null && ScanCellC == null;
		public bool IsTristateOutputPin => ScanCellO != null && ScanCellC != null;
		public bool IsAcPin => m_isAcPin;
		public bool IsLimitedConcurrencyPin => false;

		/// <summary>
		/// Neither requested value is serialized, so both are false after a pin is rebuilt from
		/// protobuf data.
		/// </summary>
		[ProtoIgnore]
		public bool RequestedEnableVal;

		[ProtoIgnore]
		public bool RequestedWriteVal;


		public bool IsInterBoardConnectorPin
		{
			get
			{
				// If the simple net has no super net, the pin is not an inter-board connector pin.
				var n = SimpleNet.SuperNet;
				if (n != null)
				{
					foreach (var conn in n.Connectors)
						if (conn.IsInterBoard && conn.Pins.Any(p => p == this))
							return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The getter and setter both throw, because a JTAG pin has no external hardware index.
		/// </summary>
		public int ExternalPinIndex
		{
			get => throw new InvalidOperationException("No access from external hardware");
			set => throw new InvalidOperationException("No access from external hardware");
		}

		public bool SetOutput(bool value) => m_jtagChain.SetOutput(this, value);

		public bool SetCompatibleOutput(bool value, RTComponent testDevice)
		{
			// When SetOutput fails, the method returns false and skips the compatibility step.
			var ok = SetOutput(value);
			if (!ok)
				return false;
			// This compatibility check is a static call on the JtagChain type, not on the stored
			// chain instance.
			JtagChain.EnsureOutputCompatible(this, value, testDevice);
			return true;
		}

		public bool SetEnable(bool enable) => m_jtagChain.SetEnable(this, enable);

		public void MarkTrstConstPinEnabled(bool constantValue)
		{
			throw new NotSupportedException();
		}

		public bool IsOutputtingTrstConst => false;
		
		public bool Read(out bool value) => m_jtagChain.Read(this, out value);
		public bool WhatWouldSetOutputReturn(bool val) => m_jtagChain.WhatWouldSetOutputReturn(this, val);
		public bool WhatWouldSetEnableReturn(bool enable) => m_jtagChain.WhatWouldSetEnableReturn(this, enable);
		public bool IsEnabled => m_jtagChain.IsEnabled(this);
		public bool ReadACReceiverVal(out bool value) => m_jtagChain.ReadACReceiverVal(this, out value);
		public bool SetDefaultInputValue(bool value) => m_jtagChain.SetDefaultInputVal(this, value);
		public void NotifyRead() => m_jtagChain.NotifyRead(this);
		public bool ReadOutput() => m_jtagChain.ReadOutput(this);
		public void SetACMode(CTMode mode) => m_jtagChain.SetPinACMode(this, mode);

		public ConnTestArray<CTPinInfo> ConnTest => m_connTest;

		internal void SetJtagChain(JtagChain jtagChain) => m_jtagChain = jtagChain;

		/// <summary>
		/// Both public constructors chain here, so every pin they create has a connection-test
		/// array.
		/// </summary>
		private RTPin() =>
			m_connTest = new ConnTestArray<CTPinInfo>();

		public RTPin(RTComponent cpt, NCPin ncPin, RTSimpleNet net) :
			this()
		{
			m_component = cpt;
			m_pinNum = ncPin.PinNum;
			m_displayName = ncPin.DisplayName;
			Type = ncPin.Type;
			Bsdl = ncPin.Bsdl;
			m_isAcPin = ncPin.IsACPin;
			m_simpleNet = net;
		}

		public RTPin(RTComponent cpt, NCPin ncPin, RTSimpleNet net, RTCell scanCellI = null,
		             RTOutputCell scanCellO = null, RTCell scanCellC = null, RTCell scanCellAcSel = null, RTCell scanCellI_Ac = null) :
			this(cpt, ncPin, net)
		{
			ScanCellI = scanCellI;
			ScanCellO = scanCellO;
			ScanCellC = scanCellC;
			ScanCellACSel = scanCellAcSel;
			ScanCellI_AC = scanCellI_Ac;
			// The control cell records this pin so that it knows every pin it enables.
			scanCellC?.AddControlledPin(this);
			
			// For an AC bidirectional pin, the pin is AC-readable only when its receiver reads
			// from the cell output. The cell type is found by the AC input cell's type name in the
			// component's BSDL cell types.
			if (IsAcBidir)
			{
				var inputCellType = ncPin.Component.Bsdl.CellTypes[ncPin.ScanCellI_AC.CellTypeName];
				IsAcReadableBidir = inputCellType[NCCellDrive.Receiver, NCDriveField.Source] ==
				                    NCCellDatasource.CellOutput;
			}
		}


		public override string ToString() => DisplayName;

		public IEnumerable<RTPin> GetMcdCorePins()
		{
			// Components that are not multicore JTAG components have no core pins.
			if (!Component.Type.IsMulticoreJtagComponent())
				return Enumerable.Empty<RTPin>();
			// Core pins are pins on the same net with the same pin number that can drive or read,
			// on components whose owning MCD is this component.
			return Net.Pins.OfType<RTPin>()
				       .Where(p => p.PinNum == PinNum && (p.IsOutputCapable || p.IsInputCapable) && p.Component.GetOwningMcd() == Component);
		}

		public RTPin GetMcdCorePin() => GetMcdCorePins().FirstOrDefault();

		public RTPin GetExternalMcdPin()
		{
			RTPin result = null;
			if (Component.Board.Type == BoardType.Composite)
			{
				var mcd = Component.GetOwningMcd();
				// false sorts before true, so an MCD pin with the same pin number comes first. For
				// example, if this pin is "A1" and the MCD has pins "B2" and "A1", "A1" is
				// returned; otherwise any MCD pin on the net is returned.
				result = Net.Pins.OfType<RTPin>().Where(p => p.Component == mcd).OrderBy(p => p.PinNum != PinNum).FirstOrDefault();
			}
			// Off composite boards, or when no MCD pin is found, the pin returns itself.
			return result ?? this;
		}

		public bool CheckClass(BoardType type) => false;
		
		/// <summary>
		/// Equality and the hash code use only DisplayName, so two pins with the same display name
		/// are equal.
		/// </summary>
		public bool Equals(RTPin other) => other != null && DisplayName == other.DisplayName;
		public override bool Equals(object obj) => Equals(obj as RTPin);
		public override int GetHashCode() => DisplayName.GetHashCode();
	}
}

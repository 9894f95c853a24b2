using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.ExternalHardware;
using MELMELIA.NetClasses.TestCoverage;

namespace MELMELIA.NetClasses
{
	public class NCPin : ILogicBlockNode, IComparable<ILogicBlockNode>
	{
		private NCPinType m_type;

		private NCOutputCell m_scanCellO;
		private NCCell m_scanCellI;
		private NCCell m_scanCellC;
		private NCCell m_scanCellObs;
		private NCCell m_scanCellACSel;
		
		// XOD-7185 - No annotation attributes in this library so placed in middle of class..
		public string PinNum { get; }
		public string Name => m_bsdl.Name;
		public string DisplayName => Component.DisplayName + "." + PinNum;

		// ILogicBlockNode
		public string Key => DisplayName;

		public NCPinType Type
		{
			get => m_type;
			set
			{
				m_type = value;
				Net?.CheckDefaultDriverAndConstantNet();
			}
		}

		public NCComponent Component { get; internal set; }
		public NCNet Net { get; internal set; }

		/// <summary>
		/// For a core pin inside a multicore device, the net shown is the one on the device's
		/// external pin; otherwise it is this pin's own net.
		/// </summary>
		public NCNet DisplayNet => GetMcdDevicePin()?.Net ?? this.Net;
		
		public PinBsdlInfo Bsdl
		{
			get => m_bsdl;
			set
			{
				// A null value is rejected; use an info object with a null Name to clear the
				// component's pin name instead.
				if (value == null) { throw new ArgumentNullException(); }

				if (value.Name == null)
				{
					Component?.ClearPinName(this);
				}
				else if (m_bsdl.Name != value.Name)
				{
					Component?.SetPinName(this, value.Name);
				}

				// Assign last, so the comparison above still sees the old name.
				m_bsdl = value;
			}
		}

		// JTAG cells
		public bool IsACPin { get; set; }
		public NCPin GroupedPin { get; set; }

		public DriveValue ComplianceValue { get; set; }
		public bool IsComplianceConst => (ComplianceValue != DriveValue.Invalid);
		public ComplianceConstantProvider ComplianceProvider { get; set; }

		public virtual NCOutputCell ScanCellO
		{ 
			get => m_scanCellO; 
			set
			{
				// XOD-12902/XOD-12921: some loop checks rely on the net being updated for all the pins in a net.. updating just this one doesn't work!

				List<ILogicBlockNode> modified = null;

				if (Net != null)
				{
					// Capture the output nodes on other super-nets before the cell changes,
					// because after the change the logic blocks may no longer report them and
					// their nets would keep stale driver and constant state.
					modified = new List<ILogicBlockNode>(this.Net.CompleteLogicBlocks
							.SelectMany(block => block.Key.OutputNodes, (block, outputNode) => new { block, outputNode })
							.Where(a => a.outputNode.LogicBlockRelevantNet.SuperNet != this.Net.SuperNet)
							.Select(a => a.outputNode));
				}

				// Assign only after the snapshot above, and before the re-checks below so that
				// they see the new cell.
				m_scanCellO = value;

				if (Net != null)
				{
					// Clear the cached pin types first so the driver check below recomputes them
					// from the new cell.
					Net.ClearPinTypeCache();
					Net.CheckDefaultDriverAndConstantNet();

					// XOD-12902/XOD-12921: immediately update all other nets..
					if (modified != null)
					{
						foreach(var node in modified)
						{
							node.LogicBlockRelevantNet.CheckDefaultDriverAndConstantNet();
						}
					}
				}
			}
		}

		public virtual NCCell ScanCellI 
		{ 
			get => m_scanCellI;
			set
			{
				// XOD-12902/XOD-12921: some loop checks rely on the net being updated for all the pins in a net.. updating just this one doesn't work!

				List<ILogicBlockNode> modified = null;

				if (Net != null)
				{
					// Same snapshot as for ScanCellO, but over input nodes, so nets fed from this
					// pin's logic blocks are re-checked too.
					modified = new List<ILogicBlockNode>(this.Net.CompleteLogicBlocks
							.SelectMany(block => block.Key.InputNodes, (block, inputNode) => new { block, inputNode })
							.Where(a => a.inputNode.LogicBlockRelevantNet.SuperNet != this.Net.SuperNet)
							.Select(a => a.inputNode));
				}

				m_scanCellI = value;

				if (Net != null)
				{
					Net.ClearPinTypeCache();
					Net.CheckDefaultDriverAndConstantNet();

					// XOD-12902/XOD-12921: immediately update all other nets..
					if (modified != null)
					{
						foreach (var pin in modified)
						{
							pin.LogicBlockRelevantNet.CheckDefaultDriverAndConstantNet();
						}
					}
				}
			}
		}
		public virtual NCCell ScanCellC
		{ 
			get => m_scanCellC;
			set
			{
				m_scanCellC = value;
				Net?.CheckDefaultDriverAndConstantNet();
			}
		}
		public virtual NCCell ScanCellI_AC
		{ 
			get => m_scanCellObs;
			set
			{
				m_scanCellObs = value;
				Net?.CheckDefaultDriverAndConstantNet();
			}
		}
		public virtual NCCell ScanCellACSel
		{ 
			get => m_scanCellACSel;
			set
			{
				m_scanCellACSel = value;
				Net?.CheckDefaultDriverAndConstantNet();
			}
		}

		public bool HasCommonControl => (ScanCellC?.IsCommonControl == true);
		public bool IsBidir => (ScanCellI != null && ScanCellO == ScanCellI && ScanCellI.Function == NCCellFunction.Bidir);

		public bool IsJtagSelfMonitoringOutput => ScanCellO?.IsSelfMonitoringOutput == true;

		public bool IsJtagPinOrGroupedWithJtagPin => ((ScanCellO != null) || (ScanCellI != null) || (this.Type == NCPinType.Grouped && this.GroupedPin != null && (this.GroupedPin.ScanCellI != null || this.GroupedPin.ScanCellO != null)));

		/// <summary>
		/// Provider to say whether this type of test has validly covered this pin.
		/// </summary>
		public NcTestCoverage TestCoverage
		{
			get
			{
				var coverage = NcTestCoverage.None;
				foreach (ITestCoverProvider provider in m_testCoverProviders)
				{
					if (provider.Enabled == true)
					{
						NcTestCoverage cover = provider.ValidCover(this);
						// Untestable wins over everything, then Jtag; the first enabled provider
						// reporting either ends the scan, so set order can decide between them.
						if ((cover & NcTestCoverage.Untestable) != 0)
						{
							return NcTestCoverage.Untestable;
						}
						if ((cover & NcTestCoverage.Jtag) != 0)
						{
							return NcTestCoverage.Jtag;
						}
						coverage |= cover;
					}
				}

				// XOD-11690 - Any JTAG test is a greater coverage for power pins!!  This is all very hacky but enables the "jtag_not_power" report
				// to be generated.
				if ((coverage & NcTestCoverage.Power) != 0)
				{
					// When power coverage is present, only Functional and Power bits are kept, so
					// a pin reported as power is never also reported with other coverage kinds.
					coverage &= NcTestCoverage.Functional | NcTestCoverage.Power;
				}

				return coverage;
			}
		}

		/// <summary>
		/// Provider to say whether this pin has a test which demonstrates the given state of coverage.
		/// </summary>
		public IEnumerable<ITestCoverProvider> GetProvidersWithCoverage(params NcTestCoverage[] coverage) =>
			m_testCoverProviders.Where(provider => coverage.Any(c => (c & provider.ValidCover(this)) != 0));

		public IEnumerable<ITestCoverProvider> TestCoverProviders => m_testCoverProviders;

		/// <summary>
		/// Clear all test coverage providers relating to this pin.
		/// </summary>
		public void ClearTestCoverage()
		{
			m_testCoverProviders.Clear();
		}

		public void RemoveTestCoverProvider(ITestCoverProvider busCover)
		{
			m_testCoverProviders.Remove(busCover);
		}

		public void AddTestCoverage(ITestCoverProvider busCover)
		{
			m_testCoverProviders.Add(busCover);
		}

		public ITestPoint ExternalHardwareTestPoint { get; set; }

		private bool m_isExternalHardwareTestPoint;
		public bool IsExternalHardwareTestPoint
		{
			get => m_isExternalHardwareTestPoint;
			set
			{
				// Only a real change re-flags every component on the net for checks, so setting
				// the same value repeatedly costs nothing.
				var changed = m_isExternalHardwareTestPoint != value;
				m_isExternalHardwareTestPoint = value;
				if (Net != null && changed)
				{
					Net.AllConnectedPins.Select(p => p.Component).ForEach(c => c.DoChecks = true);
				}
			}
		}

		public bool IsLimitedConcurrency { get; set; }

		// XOD-12041 - pins can optionally have a backing store, but some reference this so many times that this time can become significant at large scale.. therefore make it virtual and allow overrides 
		public virtual bool InNetlist => this.Component?.InNetlist == true;

		private PinBsdlInfo m_bsdl = PinBsdlInfo.Null;
		private readonly HashSet<ITestCoverProvider> m_testCoverProviders = new HashSet<ITestCoverProvider>();

		public NCPin(string num)
		{
			this.Net = null;
			this.Component = null;

			// Pin numbers are stored upper-case with the invariant culture, so "a1" and "A1"
			// become the same pin number whatever the machine's locale.
			this.PinNum = num.ToUpper(CultureInfo.InvariantCulture);
			this.ComplianceValue = DriveValue.Invalid;
		}

		public NCNet CreateDummyNet(string prefix = null)
		{
			// A dummy net is only for an unconnected pin that belongs to a component; otherwise
			// this throws.
			if (this.Net != null)
			{
				throw new InvalidOperationException("CreateDummyNet: Pin already connected to a net");
			}

			if (this.Component == null)
			{
				throw new InvalidOperationException("CreateDummyNet: Pin has no component");
			}

			string netName = NetNames.CreateForPin(this, prefix);

			var net = new NCNet(netName, true);

			net.AddPin(this);

			// With no board, the net still holds the pin but is not registered anywhere.
			this.Component.Board?.AddNet(net);

			return net;
		}

		public override string ToString()
		{
			return Component == null ? PinNum : DisplayName;
		}

		public int CompareTo(ILogicBlockNode o)
		{
			// see XOD-6154 - We need user names (based off string comparions) to bahave the same whether this value is explicitly set
			// or whether the name is the default pin number.
			return this.Key.CompareTo(o.Key);
		}

		public PinDescriptor ToDescriptor()
		{
			DeviceDescriptor deviceDescriptor = Component.ToDescriptor();

			return new PinDescriptor(deviceDescriptor, PinNum)
			{
				DisplayBoardName = deviceDescriptor.DisplayBoardName,
				DisplayDeviceName = true
			};
		}

		public NCPin GetMcdCorePin()
		{
			if (Component.IsMulticoreJtagComponent)
			{
				IEnumerable<NCPin> corePins = Component.MultiCoreMapping.GetCorePins(this);

				// Returns the first mapped core pin that has scan cells or is grouped with such a
				// pin; null if none qualifies.
				return corePins.FirstOrDefault(p => IsJtagPin(p) || IsGroupedWithJtagPin(p));
			}

			return null;
		}

		public NCPin GetMcdDevicePin()
		{
			// Only JTAG-flagged components are looked up; the result is null if no owning
			// multicore device exists.
			if (Component.ComponentType.IsFlagged(NCCompType.JTAG))
			{
				NCComponent mcdComponent = Component.GetOwningMcd();

				return mcdComponent?.MultiCoreMapping.GetExternalPin(this);
			}

			return null;
		}

		// ILogicBlockNode
		public NCNetBase LogicBlockRelevantNet => this.Net;

		// the following two methods exposed for speed - see XOD-12664
		internal static bool IsJtagPin(NCPin pin) => pin.ScanCellO != null || pin.ScanCellI != null || pin.ScanCellI_AC != null;
		internal static bool IsGroupedWithJtagPin(NCPin pin) => pin.GroupedPin != null && IsJtagPin(pin.GroupedPin);
	}
}

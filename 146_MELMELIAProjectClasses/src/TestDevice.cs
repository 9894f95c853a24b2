/*
 * Models a board device under test: it ties a device file's buses to the resolved netlist
 * component and keeps default drivers, JTAG functional testing, constant providers, test coverage
 * groups and warnings in step with that component. Assigning a device file, resolving the device
 * or running the bus check calls Instantiate, which clears earlier derived state and rebuilds one
 * DeviceBus per file bus. Rebuilding also recreates the constant providers and coverage groups,
 * and net checks are queued and run together at the end. Detach and ClearState undo that derived
 * state. The checks registered in the constructor are what Check runs to re-resolve drivers, the
 * JTAG device and buses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.EventArguments;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.ProjectClasses.Config;

namespace MELMELIA.ProjectClasses {
	/// <summary>
	/// A device in a project that the user can actually
	/// test by connecting to the cables on the board
	/// </summary>
	public class TestDevice: Device, IWarningSuppressor, IDeepEquatable<TestDevice>, IProjectFile {
		/// <summary>
		/// Shared sentinel meaning "no default drivers"; it is compared by reference and must never
		/// be added to, so writers replace it instead of mutating it.
		/// </summary>
		private static readonly List<DeviceRef> EmptyUseDeviceList = new List<DeviceRef>(0);

		private List<DeviceRef>				m_useDevices;
		private DeviceFile					m_deviceFile;
		private readonly WarningCheck		m_checkUseResolved;
		private readonly WarningCheck		m_checkUseDeviceDeprecated;
		private readonly SimpleCheck		m_checkJTAGDeviceResolved;
		private readonly SimpleCheck		m_resolveBusses;
		private readonly List<ConstantProvider> m_constProviders = new List<ConstantProvider>();
		private readonly MultiValueDictionary<NCComponent, BusTestCoverGroup>
											m_testCoverGroups = new MultiValueDictionary<NCComponent, BusTestCoverGroup>();
		private readonly ObservableErrorsAndWarnings
											m_warnings = new ObservableErrorsAndWarnings();
		
		public IEnumerable<DeviceRef>		DefaultDrivers => m_useDevices;

		public void AddDefaultDriver(DeviceRef driver) {
			// Swapping in a fresh list keeps the shared empty sentinel untouched for every other
			// instance.
			if (m_useDevices == EmptyUseDeviceList) {
				m_useDevices = new List<DeviceRef> { driver };
			} else {
				m_useDevices.Add(driver);
			}
			// Re-resolving after each change keeps the component's default devices and the driver
			// warning current.
			ResolveUseAndCheck();
		}

		public void ClearDefaultDrivers() {
			m_useDevices = EmptyUseDeviceList;
			ResolveUseAndCheck();
		}

		public override bool NoWarn {
			get => base.NoWarn;
			set {
				base.NoWarn = value;
				// The netlist component exists only while resolved, so suppression is pushed to it
				// only then; ResolveDeviceAndCheck copies it across later.
				if (NCComponent != null) {
					NCComponent.SuppressWarnings = value;
				}
			}
		}

		public MelmeliaFile					Filename { get; }
		public bool							SuppressWarnings => NoWarn;
		public JtagDeviceBase				JtagDevice { get; private set; }

		public DeviceFile DeviceFile {
			get => m_deviceFile;
			set {
				// The old file is notified and released before the new one is taken, so a device
				// is never registered with two files at once.
				if (m_deviceFile != null) {
					Board?.Project?.OnTestDeviceUnAssignedFromDeviceFile(this);
					m_deviceFile.RemoveDevice(this);
					m_deviceFile = null;
				}

				if (value == null) {
					// Devices added to a variant do not push configuration to the board, so
					// neither clearing nor assigning touches it in that state.
					if (AssignedState != DeviceProjectState.AddedToVariant) { 
						Board?.UpdateDeviceFile(Reference, Enumerable.Empty<Variable>());
					}

					return;
				}

				m_deviceFile = value;
				// Observers are attached before Instantiate so warnings raised while building
				// buses reach them.
				m_observers.AttachAllTo(m_deviceFile);
				if (AssignedState != DeviceProjectState.AddedToVariant) {
					Instantiate();
					Board?.UpdateDeviceFile(Reference, m_deviceFile.Configuration);
				}

				Board?.Project?.OnTestDeviceAssignedToDeviceFile(this);

				var project = Board?.Project;
				// Without a project the file is not told about this device; the earlier project
				// notification is likewise skipped through the null-conditional chain.
				if (project != null) {
					m_deviceFile.AddDevice(this, project);
				}
			}
		}

		public StringKeyCollection<DeviceBus> Busses { get; }

		public TestDevice(string reference, MelmeliaFile filename):
		base(reference, NCCompType.TestDevice) {
			NoWarn = false;
			Filename = filename.Clone();

			Busses = new StringKeyCollection<DeviceBus>();

			// Each check wraps a resolve method; adding them to m_allChecks is what makes Check
			// and ClearAllChecks cover them.
			m_checkUseResolved = new DeviceWarningCheck(ResolveUseAndCheck);
			m_checkUseDeviceDeprecated = new DeviceWarningCheck(CheckForDeprecatedUseDevice);
			m_checkJTAGDeviceResolved = new SimpleCheck(ResolveJTAGDeviceAndCheck);
			m_useDevices = EmptyUseDeviceList;

			m_resolveBusses = new SimpleCheck(ResolveBusses);

			m_allChecks.Add(m_checkUseResolved);
			m_allChecks.Add(m_checkUseDeviceDeprecated);
			m_allChecks.Add(m_checkJTAGDeviceResolved);
			m_allChecks.Add(m_resolveBusses);
		}

		new public TestDevice Clone() {
			var clone = new TestDevice(Reference, Filename) {
				Board			= Board,
				m_deviceFile	= m_deviceFile,
				JtagDevice		= JtagDevice,
				NoWarn			= NoWarn,
				DeviceFile		= DeviceFile,
				Location		= Location,
				Note			= Note
			};

			// Drivers are added one by one through AddDefaultDriver so each addition re-resolves
			// against the clone's own component.
			foreach (var d in DefaultDrivers) {
				clone.AddDefaultDriver(d.Clone());
			}
			clone.Busses.Clear();
			foreach (var bus in Busses) {
				clone.AddBus(bus.Clone());
			}

			return clone;
		}

		public override bool DeepEquals(Device device) {
			return DeepEquals(device as TestDevice);
		}

		public bool DeepEquals(TestDevice other) {
			// Identity equality comes first; the rest adds suppression, filename and an ordered,
			// element-wise match of default drivers, so the same drivers in another order are
			// unequal.
			if (!Equals(this, other)) { return false; }
			if (other == null) { return false; }
			if (SuppressWarnings != other.SuppressWarnings) { return false; }
			if (!Filename.Equals(other.Filename)) { return false; }

			int len = m_useDevices.Count;
			if (len != other.m_useDevices.Count) { return false; }
			for (int i = 0; i < len; i++) {
				if (!m_useDevices[i].Equals(other.m_useDevices[i])) { return false; }
			}

			return true;
		}

		public override int GetHashCode() {
			var hashCode = new System.HashCode();
			// Hashes the same parts DeepEquals compares, with drivers in list order.
			hashCode.Add(Key);
			hashCode.Add(SuppressWarnings);
			hashCode.Add(Filename);

			foreach (var d in m_useDevices) {
				hashCode.Add(d);
			}

			return hashCode.ToHashCode();
		}

		public override void Visit(IDeviceVisitor visitor) {
			// A functionally tested device is visited together with its JTAG or multicore
			// counterpart; otherwise the visitor sees only this device.
			if (JtagDevice is JtagDevice jtagDevice) {
				visitor.Visit(jtagDevice, this);
			} else if (JtagDevice is MulticoreDevice multicoreDevice) {
				visitor.Visit(multicoreDevice, this);
			} else {
				visitor.Visit(this);
			}
		}

		public void AddError(string errorMessage) {
			var error = new Error(Location, $"{errorMessage}");
			// One shared Error instance is set on every SimpleErrorCheck in m_allChecks; other
			// check types keep their state.
			foreach (var c in m_allChecks) {
				if (c is SimpleErrorCheck check) {
					check.Error = error;
				}
			}
		}

		public void SetFunctionallyTested(JtagDeviceBase jtagDevice) {
			JtagDevice = jtagDevice;

			m_observers.AttachAllTo(jtagDevice);

			// The flag and the JTAG device's back-reference are set together;
			// UnsetFunctionallyTested reverses both and returns the device it removed.
			Type |= NCCompType.FunctionallyTested;
			jtagDevice.SetFunctionallyTested(this);
		}


		public JtagDeviceBase UnsetFunctionallyTested() {
			var prevJtagDevice = JtagDevice;
			JtagDevice = null;

			Type &=~NCCompType.FunctionallyTested;

			prevJtagDevice.UnsetFunctionallyTested();

			return prevJtagDevice;
		}

		private  bool ResolveBusses() {
			if(m_deviceFile != null) {
				var project = Board?.Project;
				// During the initial project load buses are not rebuilt here; outside it they are
				// fully re-instantiated.
				if(project?.InitialLoad == false) {
					Instantiate();
				}
				return true;
			}

			// With no device file, any leftover buses are dropped and the check reports failure.
			RemoveBusses();
			return false;
		}

		protected override bool ResolveDeviceAndCheck() {
			// Only the first successful resolve merges this device's type flags into the component
			// and copies warning suppression; later calls just report Resolved.
			if (!Resolved) {
				base.ResolveDeviceAndCheck();
				if (Resolved) {
					NCComponent.ComponentType |= Type;
					NCComponent.SuppressWarnings = SuppressWarnings;

					if (DeviceFile != null) {
						if (Board?.Project != null) {
							Board.Project.OnTestDeviceAssignedToDeviceFile(this);
						}
					}
				}
			}

			return Resolved;
		}

		private bool ResolveJTAGDeviceAndCheck() {
			// Having no JTAG device counts as success.
			return JtagDevice?.Resolve() ?? true;
		}

		private bool ResolveUseAndCheck() {
			m_checkUseResolved.Warning = null;

			// Drivers are detached first so a failed or early return never leaves stale links from
			// an earlier resolve.
			foreach (var defaultDevice in DefaultDrivers) {
				defaultDevice.Detach();
			}

			if (!Resolved || NCComponent == null) { return false; }

			NCComponent.ClearDefaultDevices(false);

			foreach (var defaultDevice in DefaultDrivers) {
				// Resolution stops at the first driver that fails; the component's default list is
				// cleared again and only that driver is warned about.
				var error = defaultDevice.Resolve(Board.Project, NCComponent.Board);
				if (error != null) {
					NCComponent.ClearDefaultDevices(true);
					AddDefaultDeviceWarning(defaultDevice, error.Message);
					return false;
				}
			}

			NCComponent.AddDefaultDevices(DefaultDrivers.Select(d => d.NCComponent));

			foreach (var defaultDevice in DefaultDrivers) {
				// A driver must be a JTAG component or carry the ExternalControl flag; e.g. a
				// resolved plain passive component fails here even though it was already added.
				if (defaultDevice.Resolved && !defaultDevice.NCComponent.IsJtagComponent
					&& (defaultDevice.NCComponent.ComponentType & NCCompType.ExternalControl) == 0) {
					AddDefaultDeviceWarning(defaultDevice, "the driving device is not a JTAG or externally-controllable device.");
					return false;
				}
			}

			return true;
		}

		private bool CheckForDeprecatedUseDevice() {
			// Any default driver at all produces the deprecation warning, which names only the
			// first one.
			var usedDevice = DefaultDrivers.FirstOrDefault();
			if (usedDevice == null) {
				m_checkUseDeviceDeprecated.Warning = null;
				return true;
			}

			m_checkUseDeviceDeprecated.Warning = new Warning(
				WarningId.DefaultDeviceIsDeprecated,
				ToLink(),
				usedDevice.ToLink()
			);
			return false;
		}

		public void CheckMissingTestDeviceFunctions() {
			var warning = new Warning(
				WarningId.TestDeviceWithNoFunctionsInTestList,
				ToLink()
			);

			warning.SetMainWarningSuppressor(this);

			// With no board, no device file or an empty test list there is nothing to compare, so
			// the warning is withdrawn.
			if (Board == null
				|| DeviceFile == null
				|| Board.Project.TestList.Any() == false
			) {
				m_warnings.Remove(warning);
				return;
			}

			var functions = Board.Project.TestList.SelectMany(g => g.Functions);
			// A device counts as tested if a device test function names it directly or a circuit
			// test function tags it.
			bool testFunctionsExist = functions.OfType<DeviceTestFunction>().Any(
				f => f.Device.Reference == Reference
			);
			testFunctionsExist |= functions.OfType<CircuitTestFunction>().Any(
				f => f.GetTaggedProperties(Board.Project).TaggedDevices.Any(
					d => d.Reference == Reference
				)
			);

			bool easeFunctionsExist = DeviceFile.TestFunctions.Any();

			// Warns only when the device file defines test functions yet none in the test list use
			// this device.
			var results = easeFunctionsExist && !testFunctionsExist;
			if (results) {
				m_warnings.Add(warning);
			} else {
				m_warnings.Remove(warning);
			}
		}

		public override void Detach() {
			ClearState();
			JtagDevice?.Detach();

			// Component cleanup uses NCComponent throughout, so it is cleared last; the TestDevice
			// flag and BSDL info are stripped so the component no longer looks like a test device.
			if (Resolved) {
				Resolved = false;

				NCComponent.ClearAllChecks();
				NCComponent.ClearDefaultDevices(true);
				m_checkUseResolved.Warning = null;
				m_checkUseDeviceDeprecated.Warning = null;
				NCComponent.ComponentType &= ~NCCompType.TestDevice;
				NCComponent.ClearBSDLInfo();
				
				if (DeviceFile != null) {
					Board.Project.OnTestDeviceUnAssignedFromDeviceFile(this);
				}

				foreach (var defaultDevice in DefaultDrivers) {
					defaultDevice.Detach();
				}

				NCComponent = null;
			}

			ClearAllChecks();
		}

		private void AddBus(DeviceBus bus) {
			Busses.Add(bus);
			Board.Project.BusIndex.AddBus(bus);
			m_observers.AttachAllTo(bus);
		}

		public void Check() {
			m_allChecks.CheckAll();

			foreach (var bus in Busses) {
				bus.Check();
			}
		}

		public void Instantiate() {
			// Needs both a device file and a project; otherwise existing buses are left as they
			// are.
			if(DeviceFile == null || Board?.Project == null) { return; }

			// Net checks raised while removing old constant providers and adding new ones are
			// collected and run once at the end.
			var pending = new PendingChecksCollection<NCNetBase>(
				(_, x, y) => x.Check(y)
			);

			ClearState(pending);

			foreach (var bus in m_deviceFile.Busses) {
				TryResolveAllBusPins(bus, pending);
			}

			pending.RunAllChecks();
		}

		private void TryResolveAllBusPins(Bus bus, PendingChecksCollection<NCNetBase> pending) {
			var deviceBus = new DeviceBus(this, bus);
			m_observers.AttachAllTo(deviceBus);

			// Bus pins are stored in reverse: with three pins the first listed pin goes to slot 2,
			// the second to slot 1 and the last to slot 0.
			var pin = bus.Pins.Count - 1;
			foreach (var busPin in bus.Pins) {
				var pr = busPin.Clone();
				var error = pr.Resolve(Board.Project, NCComponent, Board.NCBoard);
				if (error == null) {
					// Slots above the current one hold pins already placed, so a match there means
					// this pin appears twice in the bus; one bus error is raised per repeat.
					for (int idx = pin + 1; idx < bus.Pins.Count; idx++) {
						if (deviceBus[idx] == pr.NCPin) {
							var newMultiBusError = new Error(bus.Location, $"Pin '{busPin.ToLink()}' listed in bus '{bus.Name}' more than once.")
							{
								Screens = new[] { ScreenId.Netlist },
							};
							Board.Project.DeviceFiles.AddBusError(DeviceFile, newMultiBusError);
							break;
						}
					}
					deviceBus[pin] = pr.NCPin;
					// Constant and coverage providers only make sense for a pin on a net;
					// unconnected resolved pins just occupy their slot.
					if (pr.NCPin.Net != null) {
						AddTestAndAnyConstantProviders(pr, bus, pending);
						if (busPin.Device != null) {
							DeviceFile.AddAssociatedPin(pr.NCPin);
						}
					}
				} else {
					// An unresolved pin leaves an empty slot but keeps its display name for
					// reporting.
					deviceBus[pin] = null;
					deviceBus.SetPinDisplayName(pin, busPin.DisplayName);

					// A missing pin is only warned about when the bus drives a constant high or
					// low disable value.
					if (bus.Disable == DriveValue.Vhigh || bus.Disable == DriveValue.Vlow) {
						AddConstantPinNotFoundWarning(bus, busPin);
					}
				}
				--pin;
			}
			deviceBus.Check();

			AddBus(deviceBus);
		}

		public override string ToString() {
			return DisplayName;
		}

		private void RemoveBusses() {
			foreach (var bus in Busses) {
				bus.Detach();
				if (Board != null) {
					Board.Project.BusIndex.RemoveBus(bus);
				}
				// Pin slots are emptied as well as the bus being detached and removed from the
				// project index.
				for (var i = 0; i < bus.PinCount; i++) {
					bus[i] = null;
				}
			}

			Busses.Clear();
		}

		private void AddTestAndAnyConstantProviders(PinRef pin, Bus bus, PendingChecksCollection<NCNetBase> pending) {
			var net = pin.NCPin.Net;

			// A DontCare disable value drives nothing, so no constant provider is made; coverage
			// is added either way.
			if (bus.Disable != DriveValue.DontCare) {
				var cp = new ConstantProvider(bus, pin.NCPin, this);
				net.AddConstantProvider(cp, pending);
				m_constProviders.Add(cp);
			}

			AddTestCoverProvider(pin, bus);
		}

		private void AddTestCoverProvider(PinRef pin, Bus bus) {
			// Each resolved pin gets its own single-provider coverage group, enabled at once and
			// carrying the bus's coverage setting.
			var source = new TestCoverageSource(null, Reference, CoverageSourceType.Device);
			var group = new BusTestCoverGroup(Reference, source);
			var provider = new BusTestCoverProvider(Reference, bus.Name);
			group.AddCoverProvider(provider);

			provider.AddPin(pin.NCPin);
			provider.Cover = bus.Coverage;
			group.SetGroupEnabledState(true);

			// Groups are remembered per component so ClearTestCoverGroups can remove them from
			// that same component later.
			if (NCComponent != null) {
				StoreTestCoverGroup(NCComponent, group);
				NCComponent.AddTestCoverGroup(group);
			}
		}

		private void AddConstantPinNotFoundWarning(Bus bus, PinRef busPin) {
			var warning = new Warning(WarningId.ConstantPinNotFound, busPin.DisplayName, bus.Name, ToLink());
			warning.AddDetail(new ErrorDetail(bus.Location, $"Bus {bus.Name} drives pin {busPin.DisplayName} to {bus.Disable.GetDescription()}", SuppressWarnings));
			m_warnings.Add(warning);
		}

		private void ClearConstantProviders(PendingChecksCollection<NCNetBase> pending) {
			foreach (var cp in m_constProviders) {
				cp.Detach(pending);
			}
			m_constProviders.Clear();
		}

		private void StoreTestCoverGroup(NCComponent comp, BusTestCoverGroup tcp) {
			m_testCoverGroups.Add(comp, tcp);
		}

		private void ClearTestCoverGroups() {
			foreach (var pair in m_testCoverGroups) {
				var comp = pair.Key;

				foreach (var tcg in pair) {
					comp.RemoveTestCoverGroup(tcg);
				}
			}
			m_testCoverGroups.Clear();
		}

		private void ClearWarnings() {
			m_warnings.ClearWarnings();
		}

		private void AddDefaultDeviceWarning(DeviceRef defaultDevice, string message) {
			var warning = new Warning(WarningId.DefaultDeviceError, defaultDevice.ToLink(), ToLink(), message);
			warning.SetMainWarningSuppressor(this);
			m_checkUseResolved.Warning = warning;
		}

		private void ClearState(PendingChecksCollection<NCNetBase> state) {
			RemoveBusses();
			ClearConstantProviders(state);
			ClearTestCoverGroups();
			ClearWarnings();
		}
		private void ClearState() {
			ClearState(null);
		}

		public override bool Attach(IErrorAndWarningObserver observer) {
			// The observer is forwarded to every warning source this device owns, including each
			// current bus, before the base class attaches it.
			JtagDevice?.Attach(observer);
			m_checkUseResolved.Attach(observer);
			m_checkUseDeviceDeprecated.Attach(observer);
			m_warnings.Attach(observer);

			foreach (var b in Busses) {
				b.Attach(observer);
			}

			return base.Attach(observer);
		}

		public void Accept(ProjectFileVisitor visitor) {
			visitor.Visit(this);
		}

		/// <summary>
		/// Reports the bus's disable value as a constant on one pin at higher priority, with this
		/// test device as suppressor so its NoWarn setting applies.
		/// </summary>
		private class ConstantProvider: ConstantProviderBase {
			private readonly		Bus					m_bus;
			private readonly		TestDevice			m_testDevice;

			public override	DriveValue	ConstantValue	=> m_bus.Disable;
			public override string		Description		=> $"Bus {m_bus.Name} which includes pin {ConstantPin.DisplayName} specifies a disable value of {m_bus.Disable.GetDescription()}.";

			internal ConstantProvider(Bus bus, NCPin pin, TestDevice device): base(true) {
				m_bus				= bus;
				m_testDevice		= device;
				ConstantPin			= pin;
				this.Location		= m_bus.Location;
				base.Suppressor		= m_testDevice;
				this.Priority		= ConstProviderPriority.Higher;
			}
		}
	}
}

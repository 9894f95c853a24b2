/*
 * Holds a project's JTAG chain setup: TDI/TDO connector pins for four TAP slots, TCK frequency,
 * pin mapping, pinmap file, profiles, subchains and auto-skew settings. Adding or removing a pin,
 * or setting the pin mapping, calls Resolve. Resolve runs every registered check when the project
 * allows checks, then detaches and re-resolves the project's test list. Checks write their errors
 * into observable lists that observers join through Attach. HardwareConfig merges the pin map, the
 * chosen frequency with its priority, and skew overrides for the hardware layer.
 * ChainDescriptionPin ties a pin reference to its TAP index and a resolved flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.PinMap;
using MELMELIA.Preamble;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
	public class ChainDescription : IChainDescription, IPreambleItem
	{
		/// <summary>
		/// Only checks that derive from ChainCheckBase receive the names; OfType silently skips
		/// every other check in the collection.
		/// </summary>
		public void AddChainNamesToChainChecks(IEnumerable<ExtraChainInfo> jtagChainNames)
		{
			m_allChecks.OfType<ChainCheckBase>().ForEach(c => { c.ChainNames = jtagChainNames; });
		}

		/// <summary>
		/// Sizes both pin arrays and bounds TapsDefined; pin ChainIndex values must fall in 0 to
		/// ChainCount - 1.
		/// </summary>
		public const int ChainCount = 4;
		public string Name { get; set; } = "JTAG Header";
		public bool IdcodeCheck { get; set; } = true;
		public AutoSkewConfig AutoSkew { get; set; } = AutoSkewConfig.Default;

		/// <summary>
		/// Compares the configuration in this order: per-slot pins, frequency, IDCODE flag,
		/// auto-skew, pin mapping, pinmap file, then profiles and subchains element by element. At
		/// each step two nulls count as equal. Name, Location and IncludeTerminationCheck are not
		/// compared.
		/// </summary>
		public bool DeepEquals(ChainDescription other)
		{
			if (other == null) {
				return false;
			}

			int i;
			for (i = 0; i < ChainCount; i++) {
				// A slot matches when both sides are null, or when ChainDescriptionPin.Equals
				// agrees on index and pin reference.
				if ((m_tdiPins[i] == null && other.m_tdiPins[i] != null) || (m_tdiPins[i] != null && !m_tdiPins[i].Equals(other.m_tdiPins[i]))) {
					return false;
				}

				if ((m_tdoPins[i] == null && other.m_tdoPins[i] != null) || (m_tdoPins[i] != null && !m_tdoPins[i].Equals(other.m_tdoPins[i]))) {
					return false;
				}
			}

			if (Frequency != other.Frequency) {
				return false;
			}

			if (IdcodeCheck != other.IdcodeCheck) {
				return false;
			}

			if (!AutoSkew.Equals(other.AutoSkew)) {
				return false;
			}

			if (PinMapping == null && other.PinMapping != null) {
				return false;
			}
			if (PinMapping != null) {
				if (other.PinMapping == null) {
					return false;
				}
				if (!PinMapping.Equals(other.PinMapping)) {
					return false;
				}
			}

			if (PinmapFilename == null && other.PinmapFilename != null) {
				return false;
			}
			if (PinmapFilename != null) {
				if (other.PinmapFilename == null) {
					return false;
				}
				if (!PinmapFilename.Equals(other.PinmapFilename)) {
					return false;
				}
			}

			if (Profiles == null && other.Profiles != null) {
				return false;
			}
			if (Profiles != null) {
				if (other.Profiles == null) {
					return false;
				}
				// Lists are compared by position, so the same profiles in a different order
				// compare unequal; subchains below follow the same rule.
				if (Profiles.Count != other.Profiles.Count) {
					return false;
				}
				for (i = 0; i < Profiles.Count; i++) {
					if (!Profiles[i].Equals(other.Profiles[i])) {
						return false;
					}
				}
			}

			if (Subchains == null && other.Subchains != null) {
				return false;
			}
			if (Subchains != null) {
				if (other.Subchains == null) {
					return false;
				}
				if (Subchains.Count != other.Subchains.Count) {
					return false;
				}
				for (i = 0; i < Subchains.Count; i++) {
					if (!Subchains[i].Equals(other.Subchains[i])) {
						return false;
					}
				}
			}

			return true;
		}

		public IList<NCComponent> ChainOrder
		{
			get => ChainCheck.ChainOrder;
		}

		public IList<NCComponent> GetChainOrder(int index)
		{
			// An index outside 0 to 3 yields null instead of throwing; a valid index returns a
			// read-only wrapper over the check's per-TAP list.
			if (index < 0 || index > 3) {
				return null;
			}

			var chainOrder = ChainCheck.TapChainOrder[index];
			return chainOrder.AsReadOnly();
		}

		public Frequency FindDefaultTckFrequency()
		{
			return ChainCheck.ChainOrder.FindDefaultTckFrequency();
		}

		public Frequency GetProjectDefaultTckFrequency(out bool useBsdlFrequency)
		{
			// A zero frequency means none is set, so the BSDL-derived default is used and the
			// caller learns this through useBsdlFrequency.
			if (m_frequency != Frequency.Zero) {
				useBsdlFrequency = false;
				return m_frequency;
			}

			useBsdlFrequency = true;
			return FindDefaultTckFrequency();
		}

		public Frequency Frequency
		{
			get => m_frequency;
			// Only the frequency check is re-run here, not the full check set.
			set {
				m_frequency = value;
				m_freqCheck.Check();
			}
		}

		private (Frequency frequency, FreqPriority priority) GetConfiguredFrequency()
		{
			// Uses the same zero-means-unset rule as GetProjectDefaultTckFrequency, and pairs the
			// result with a priority: BSDLFirst when falling back, ProjectFirst when the user set
			// a value.
			return Frequency == Frequency.Zero ? (FindDefaultTckFrequency(), FreqPriority.BSDLFirst) : (Frequency, FreqPriority.ProjectFirst);
		}

		public Hwif.HardwareConfig HardwareConfig
		{
			// Each read builds a new config, so changes made to the returned object do not
			// persist.
			get {
				var (configFrequency, frequencyPriority) = GetConfiguredFrequency();

				var config = new Hwif.HardwareConfig {
					PinMap = PinMapping,
					Frequency = configFrequency,
					FrequencyPriority = frequencyPriority
				};

				AddAutoSkewOverrides(config);

				return config;
			}
		}

		public Project Project { get; }

		private PinMapping m_pinMapping;

		MelmeliaFile m_pinmapFilename;

		public MelmeliaFile PinmapFilename
		{
			get => m_pinmapFilename;
			// Keeps the project's file list in step with the property: the old file is removed
			// before the swap, and setting null only removes it.
			set {
				if (m_pinmapFilename != null) {
					Project.Files.Remove(m_pinmapFilename);
				}

				m_pinmapFilename = value;
				if (value != null) {
					Project.Files.Add(value);
				}
			}
		}

		public PinMapping PinMapping
		{
			get => m_pinMapping;
			set {
				// Null is rejected. After assignment, pins and the test list are re-resolved and
				// the project is notified; the constructor relies on this to run the first round
				// of checks.
				m_pinMapping = value ?? throw new ArgumentNullException(nameof(value));
				Resolve();
				Project.OnPinMapChanged();
			}
		}

		/// <summary>
		/// These checks are kept separately so that their check functions can set or clear their
		/// Error directly.
		/// </summary>
		private readonly ErrorCheck m_jtagDeviceCountCheck;
		private readonly ErrorCheck m_freqCheck;
		private readonly TerminationCheck m_terminationCheck;
		private readonly ObservableErrorsAndWarnings m_connectorTDIErrors = new ObservableErrorsAndWarnings();
		private readonly ObservableErrorsAndWarnings m_connectorTDOErrors = new ObservableErrorsAndWarnings();
		private readonly CheckCollection m_allChecks;

		private enum ChainPinType
		{
			Tdi,
			Tdo
		};

		/// <summary>
		/// Indexed by ChainIndex; a null slot means no pin is defined for that TAP.
		/// </summary>
		private readonly ChainDescriptionPin[] m_tdiPins = new ChainDescriptionPin[ChainCount];
		private readonly ChainDescriptionPin[] m_tdoPins = new ChainDescriptionPin[ChainCount];

		private Frequency m_frequency;
		ReadOnlyCollection<Profile> m_profiles;

		/// <summary>
		/// Rebuilds one error list (TDI or TDO) from scratch by resolving each defined pin against
		/// the project. With no circuit it returns true and leaves earlier errors untouched. Each
		/// failure becomes a categorised error linked to the pin-selection screen, and the method
		/// returns false if any pin failed.
		/// </summary>
		private bool CheckConnectorPins(ChainPinType type)
		{
			if (Project.NCCircuit == null) {
				return true;
			}

			bool foundError = false;

			var errorLists = type == ChainPinType.Tdi ? m_connectorTDIErrors : m_connectorTDOErrors;

			var pins = (type == ChainPinType.Tdi) ? TdiPins : TdoPins;

			errorLists.ClearAll();

			foreach (var chainDescriptionPin in pins) {
				if (chainDescriptionPin == null) {
					continue;
				}

				// The flag is reset first, so a pin whose resolution fails stays marked
				// unresolved.
				chainDescriptionPin.Resolved = false;

				var pinRef = chainDescriptionPin.Pin;

				pinRef.Detach();

				if (pinRef == null || Project.NCCircuit == null) {
					continue;
				}

				var error = pinRef.Resolve(Project);
				if (error == null) {
					chainDescriptionPin.Resolved = true;
				} else {
					var pinTypeName = (type == ChainPinType.Tdi) ? "TDI" : "TDO";
					var e = new Error((type == ChainPinType.Tdi) ? ErrorCategory.TDIError : ErrorCategory.TDOError, $"Invalid {pinTypeName} pin {pinRef.ToLink()}: {error.Message}");
					e.Screens = new[] { ScreenId.ChainPinSelection };
					errorLists.Add(e);

					foundError = true;
				}
			}

			return !foundError;
		}

		private bool CheckJtagDeviceCount(Project preamble)
		{
			// Counts cores rather than devices. For example, two devices with two cores each give
			// 4, which is then compared with the number of components in the chain order.
			int jtagDeviceCount = Project.JtagDevices.Sum(j => j.Cores.Count());

			FormattableString ConstructMessage()
			{
				int chainCount = ChainCheck.ChainOrder.Count;
				var errorMessage = $"Mismatch in the number of JTAG devices found: Project specifies {JtagDeviceText(jtagDeviceCount)}";
				// When some profiles are deselected, the mismatch is blamed on profile selection,
				// and GetScreens links both screens.
				if (preamble.DeselectedProfiles.Any()) {
					return $"{errorMessage} but {chainCount} are used by the selected profiles. JTAG devices in this variant should be included in at least one selected profile, or should be varied as Unfitted if not present.";
				}

				int chainNameCount = ChainCheck.ChainNames.Count();
				var chainText = chainNameCount == 1 ? "chain contains" : "chains contain";
				// For example, 3 cores and a single chain holding 2 components give "...Project
				// specifies 3 JTAG devices, but completed chain contains 2 devices."
				return $"{errorMessage}, but completed {chainText} {chainCount} {DeviceText(chainCount)}.";
			}

			ScreenId[] GetScreens()
			{
				return preamble.DeselectedProfiles.Any() ? new[] { ScreenId.ChainProfileSelection, ScreenId.ChainPinSelection } :
					new[] { ScreenId.ChainPinSelection };
			}

			string JtagDeviceText(int count) => $"{count} JTAG {DeviceText(count)}";
			string DeviceText(int count) => count == 1 ? "device" : "devices";

			// A count mismatch is reported only once the chain is complete; an incomplete chain
			// clears any earlier mismatch error.
			if (!IsChainComplete || jtagDeviceCount == ChainCheck.ChainOrder.Count)
			{
				m_jtagDeviceCountCheck.Error = null;
				return true;
			}

            m_jtagDeviceCountCheck.Error = new Error(ErrorCategory.DeviceCountMismatch, ConstructMessage()) { Screens = GetScreens() };
			return false;
		}

		private bool CheckTckFrequency()
		{
			// Zero Hz means "unset" and passes; any other value must be in range, or the error
			// quotes the allowed TCK bounds.
			if (m_frequency.IsValid() || m_frequency.ToHz() == 0)
			{
				m_freqCheck.Error = null;
				return true;
			}

            m_freqCheck.Error = new Error(ErrorCategory.FrequencyOutOfRange, $"The TCK frequency is out of range ({Frequency.MinTck} - {Frequency.MaxTck})"){ Screens = new[] { ScreenId.ChainPinSelection } };
			return false;
		}

		public ChainCheck ChainCheck { get; }

		public bool IncludeTerminationCheck
		{
			get; set;
		}

		public bool AnyJtagDevicesInProject => Project.JtagDevices.Any();

		public FileLocation Location { get; set; }

		public List<Subchain> Subchains { get; set; } = new List<Subchain>();

		public ChainDescription(Project project, PinMapping pinMapping)
		{
			Project = project ?? throw new ArgumentNullException(nameof(project));
			// ChainCheck and the checks held in fields are assigned inline while the collection is
			// built. They therefore exist before the PinMapping setter below triggers CheckAll.
			m_allChecks = new CheckCollection(new SimpleCheck(() => CheckConnectorPins(ChainPinType.Tdi)), new SimpleCheck(() => CheckConnectorPins(ChainPinType.Tdo)),
				ChainCheck = new ChainCheck(this, project), m_jtagDeviceCountCheck = new SimpleErrorCheck(() => CheckJtagDeviceCount(project)),
				new PinmapCheck(this), m_freqCheck = new SimpleErrorCheck(CheckTckFrequency), new XJLinkConnectorCheck(this), new DynamicChainsCheck(this),
				m_terminationCheck = new TerminationCheck(this, true));
			// Assigned while the pin mapping is still null, so the setter skips sequence profile
			// selection and only raises ProfilesModified.
			Profiles = new List<Profile>().AsReadOnly();

			PinMapping = pinMapping ?? throw new ArgumentNullException(nameof(pinMapping));
		}

		public ReadOnlyCollection<Profile> Profiles {
			get => m_profiles;
			// A non-empty list selects the default profile's sequences in the pin mapping; an
			// empty list clears the selection.
			set {
				m_profiles = value;
				if (PinMapping != null) {
					if (m_profiles.Count > 0) {
						PinMapping.Sequences.SetProfile(DefaultProfile.Name);
					} else {
						PinMapping.Sequences.SetProfile(null);
					}
				}
				ProfilesModified?.Invoke(this, EventArgs.Empty);
			}
		}
		public event EventHandler ProfilesModified;

		public Profile DefaultProfile {
			get {
				if (Profiles.Count == 0) {
					return null;
				}
				// First throws InvalidOperationException if the profiles are non-empty but none is
				// marked default.
				return Profiles.First(p => p.IsDefault);
			}
		}

		public IEnumerable<NCComponent> ProfileChainOrder(Profile profile)
		{
			// Keeps chain order. A device is yielded once for each of the profile's subchains that
			// contains it, so a device in two subchains appears twice.
			return from d in ChainOrder
				   from s in profile.Subchains
				   where s.DevicesInChain.Contains(d.ToDescriptor())
				   select d;
		}

		public IReadOnlyList<ChainDescriptionPin> TdiPins => m_tdiPins;
		public IReadOnlyList<ChainDescriptionPin> TdoPins => m_tdoPins;

		/// <summary>
		/// Empty slots count as resolved; only defined pins can make this false.
		/// </summary>
		private bool Resolved => m_tdiPins.All(p => p?.Resolved ?? true) && m_tdoPins.All(p => p?.Resolved ?? true);

		/// <summary>
		/// The chain counts as complete only when the chain check reports completion and neither
		/// connector list holds errors.
		/// </summary>
		public bool IsChainComplete => ChainCheck.IsChainComplete && m_connectorTDIErrors.Errors.Count == 0 && m_connectorTDOErrors.Errors.Count == 0;

		public bool FoundError => ChainCheck.FoundError;

		public bool ErrorAgainstPin(PinDescriptor pin)
		{
			return ChainCheck.ErrorAgainstPin(pin);
		}

		public bool ErrorAgainstChain(int chainId)
		{
			return ChainCheck.ErrorAgainstChain(chainId);
		}

		public bool ErrorAgainstChain(IEnumerable<PinDescriptor> pins)
		{
			return pins.Any(ErrorAgainstPin);
		}

		/// <summary>
		/// For example, a TDI pin only on slot 0 and a TDO pin only on slot 2 give [true, false,
		/// true, false].
		/// </summary>
		public List<bool> TapsDefined => Enumerable.Range(0, ChainCount).Select(x => m_tdiPins[x] != null || m_tdoPins[x] != null).ToList();

		public event EventHandler PinsModified;

		public CompleteTapGroup GetCompleteTapGroup(TapGroup tapGroup)
		{
			return CompleteTapGroups.Find(t => t.TapGroup.Equals(tapGroup));
		}

		private class TapHelper
		{
			public List<PinUsage> TdiPins { get; }

			public TdiTckDriver TckDriver { get; }
			public TdiTmsDriver TmsDriver { get; }

			public TapHelper(PinUsage pin, TdiTckDriver tckDriver, TdiTmsDriver tmsDriver)
			{
				TdiPins = new List<PinUsage>() { pin };
				TckDriver = tckDriver;
				TmsDriver = tmsDriver;
			}
		}

		/// <summary>
		/// Groups the pin map's TDI pins by shared TCK and TMS drivers, so that each group is a set
		/// of TAPs clocked together. Each group then collects device descriptors from its TAPs'
		/// chain orders. The result always starts with an empty group that has no devices, is
		/// sorted by TapGroup, and is rebuilt on every read.
		/// </summary>
		public List<CompleteTapGroup> CompleteTapGroups {

			get {
				List<TapHelper> tapHelpers = new List<TapHelper>();
				foreach (var pinDesc in PinMapping.Pins) {
					if (pinDesc.Usage.IsTdiPin()) {
						bool TapFound = false;
						foreach (var tap in tapHelpers) {
							// Drivers are compared with ==, and the first helper with both drivers
							// matching takes the pin.
							if (tap.TckDriver == pinDesc.TdiTckDriver && tap.TmsDriver == pinDesc.TdiTmsDriver) {
								TapFound = true;
								tap.TdiPins.Add(pinDesc.Usage);
								break;
							}
						}
						if (!TapFound) {
							tapHelpers.Add(new TapHelper(pinDesc.Usage, pinDesc.TdiTckDriver, pinDesc.TdiTmsDriver));
						}
					}
				}

				var completeTapGroups = new List<CompleteTapGroup>() { new CompleteTapGroup(new TapGroup(), new List<JtagDeviceDescriptor>()) };

				static int TapIndexFromPinUsage(PinUsage pinUsage)
				{
					switch (pinUsage) {
						case PinUsage.Tdi0:
							return 0;
						case PinUsage.Tdi1:
							return 1;
						case PinUsage.Tdi2:
							return 2;
						case PinUsage.Tdi3:
							return 3;
						default:
							// Throws if a TDI usage other than Tdi0 to Tdi3 reaches the grouping.
							throw new ArgumentException("Unexpected pin");
					}
				}

				foreach (var tap in tapHelpers) {
					// TAPs are read in index order. For example, a group holding Tdi2 and Tdi0
					// lists chain 0's devices before chain 2's.
					var deviceDescs = tap.TdiPins
						.OrderBy(t => TapIndexFromPinUsage(t))
						.SelectMany(pin => GetChainOrder(TapIndexFromPinUsage(pin))
						.Select(d => d.ToDescriptor()))
						.ToList();

					completeTapGroups.Add(new CompleteTapGroup(new TapGroup(tap.TdiPins), deviceDescs.Cast<JtagDeviceDescriptor>().ToList()));
				}

				return completeTapGroups.OrderBy(a => a.TapGroup).ToList();
			}
		}

		/// <summary>
		/// The index is not range-checked, so a value outside 0 to 3 throws from the array access.
		/// </summary>
		public bool TDIPinDefined(int index)
		{
			return m_tdiPins[index] != null;
		}

		public void AddTDIPin(int index, PinRef pin)
		{
			AddTDIPin(new ChainDescriptionPin(index, pin));
		}

		public void AddTDIPin(ChainDescriptionPin pin)
		{
			// Replaces any pin already in that slot; ChainIndex decides the slot, and listeners
			// are notified after re-resolution.
			m_tdiPins[pin.ChainIndex] = pin;
			Resolve();
			PinsModified?.Invoke(this, EventArgs.Empty);
		}

		public void RemoveTDIPin(int index)
		{
			// Clearing a slot also re-resolves the pins and test list, so errors tied to the
			// removed pin are recomputed.
			m_tdiPins[index] = null;
			Resolve();
			PinsModified?.Invoke(this, EventArgs.Empty);
		}

		public bool TDOPinDefined(int index)
		{
			return m_tdoPins[index] != null;
		}

		public void AddTDOPin(int index, PinRef pin)
		{
			AddTDOPin(new ChainDescriptionPin(index, pin));
		}

		public void AddTDOPin(ChainDescriptionPin pin)
		{
			m_tdoPins[pin.ChainIndex] = pin;
			Resolve();
			PinsModified?.Invoke(this, EventArgs.Empty);
		}

		public void RemoveTDOPin(int index)
		{
			m_tdoPins[index] = null;
			Resolve();
			PinsModified?.Invoke(this, EventArgs.Empty);
		}

		public ChainDescriptionPin GetTDIPin(int index) => m_tdiPins[index];

		public ChainDescriptionPin GetTDOPin(int index) => m_tdoPins[index];

		public bool Resolve()
		{
			// When the project disables checks, CheckAll does nothing, but the test list is still
			// re-resolved.
			CheckAll();

			// BSDL file pins may have moved off their resolved instance pins
			Project.TestList.Detach();
			Project.TestList.Resolve(Project);

			// Reports whether every defined connector pin is currently resolved, as left by the
			// connector checks.
			return Resolved;
		}

		// Used for detaching for output because PinRefs are the same objects in
		// the TestList as well as in the connector pins.
		public void Detach()
		{
			foreach (var pin in m_tdiPins) {
				if (pin != null) {
					pin.Pin.Detach();
					// Clearing the flag keeps Resolved consistent with the detached reference
					// until the next Resolve.
					pin.Resolved = false;
				}
			}
			foreach (var pin in m_tdoPins) {
				if (pin != null) {
					pin.Pin.Detach();
					pin.Resolved = false;
				}
			}
		}

		public bool Attach(Errors.IErrorAndWarningObserver observer)
		{
			m_connectorTDIErrors.Attach(observer);
			m_connectorTDOErrors.Attach(observer);

			return m_allChecks.Attach(observer);
		}

		public void Accept(ProjectFileVisitor visitor)
		{
			visitor.Visit(this);
		}

		internal void CheckAll()
		{
			if (Project.DoChecks) {
				m_allChecks.CheckAll();
			}
		}

		internal bool CanRunTrst(out string errorMessage)
		{
			// Returns false with a message when there is no pin map. It also returns false when
			// the reset sequence contains an XJEase step and the chain is incomplete or the code
			// has compile errors; the later of these conditions overwrites the earlier message.
			errorMessage = null;

			if (PinMapping == null) {
				errorMessage = "Unable to scan the JTAG chain because no pinmap has been defined.";
			}

			var sequences = PinMapping?.Sequences;
			if (sequences?.TrstSequence?.ContainsXJEaseStep == true) {
				if (!IsChainComplete) {
					errorMessage = "Unable to scan the JTAG chain because the test reset sequence calls XJEase code and the JTAG chain is incomplete.";
				} else if (Project.CodeErrors.Errors.Count > 0) {
					errorMessage = "Unable to scan the JTAG chain because the test reset sequence calls XJEase code and there are XJEase compilation errors";
				}
			}

			return errorMessage == null;
		}

		internal void ClearCheckErrors()
		{
			m_allChecks.ClearAll();
		}

		private void AddAutoSkewOverrides(Hwif.HardwareConfig config)
		{
			// The enabled flag is always copied; then one override is added for each
			// frequency/skew pair under each subchain name.
			config.AutoSkew = AutoSkew.Enabled;

			foreach (var subchainName in AutoSkew.Overrides.Subchains) {
				string jtagDeviceName = FindJtagName(subchainName);

				foreach (var freqSkew in AutoSkew.Overrides.GetOverrides(subchainName)) {
					Hwif.SkewOverride skewOverride;
					// Overrides for the whole-chain marker, an unknown subchain or a subchain with
					// no devices in the chain order are created without a device name.
					if (jtagDeviceName is null) {
						skewOverride = new Hwif.SkewOverride(freqSkew.Frequency, freqSkew.SkewValue);
					} else {
						skewOverride = new Hwif.SkewOverride(jtagDeviceName, freqSkew.Frequency, freqSkew.SkewValue);
					}
					config.AddSkewOverride(skewOverride);
				}
			}
		}

		/// <summary>
		/// Returns the display name of the last device in chain order that belongs to the named
		/// subchain. It returns null for the whole-chain marker, an unknown name or no matching
		/// devices.
		/// </summary>
		private string FindJtagName(string subchainName)
		{
			if (subchainName == SkewOverrideCollection.WholeChain) {
				return null;
			}

			var subchain = Subchains.Find(s => s.Name == subchainName);
			if (subchain is null) {
				return null;
			}

			var lastComponent = ChainOrder.LastOrDefault(c => subchain.DevicesInChain.Contains(c.ToDescriptor()));
			return lastComponent?.DisplayName;
		}
	}

	/// <summary>
	/// Pairs a TAP slot index with its pin reference. Equality and hashing use only the index and
	/// pin, so the mutable Resolved flag never affects comparisons.
	/// </summary>
	public class ChainDescriptionPin : IEquatable<ChainDescriptionPin>
	{
		public readonly PinRef Pin;
		public readonly int ChainIndex;
		public bool Resolved { get; set; }

		public ChainDescriptionPin(int index, PinRef pin)
		{
			Pin = pin;
			ChainIndex = index;
			Resolved = false;
		}

		override public string ToString()
		{
			return $"{ChainIndex}: {Pin}";
		}

		public bool Equals(ChainDescriptionPin other)
		{
			if (other == null) {
				return false;
			}

			// Resolved is ignored, so a resolved pin and an unresolved copy of it compare equal.
			return (ChainIndex == other.ChainIndex && Pin.Equals(other.Pin));
		}

		override public bool Equals(object obj) => Equals(obj as ChainDescriptionPin);

		override public int GetHashCode()
		{
			return System.HashCode.Combine(Pin, ChainIndex);
		}
	}
}

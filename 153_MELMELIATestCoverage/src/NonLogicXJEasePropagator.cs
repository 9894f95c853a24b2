/*
 * Spreads XJEase test coverage across a net that has no logic block, once for the default profile
 * and once for each named profile. For each profile, if no pin on the net is reachable, it strips
 * XJEase and Max coverage. Otherwise it gathers the net's Opens providers onto the driver and
 * input pins that XJEase finds for them, and gives every pin one shared short/stuck-high/stuck-low
 * provider. On a net with a single pull it also covers the pull pin. Super nets additionally get
 * connector Opens coverage through the NetOpensCoverageFinder.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage {
	internal class NonLogicXJEasePropagator {
		/// <summary>
		/// These combined flags are used both to query existing providers and as the Cover of the
		/// propagated provider.
		/// </summary>
		private const NcTestCoverage ShortHighLow = NcTestCoverage.Short | NcTestCoverage.StuckHigh | NcTestCoverage.StuckLow;
		private readonly IQueryJtagProfile m_queryProfile;
		private readonly IQueryPreferredDriverAndInput m_queryPreferredDriverAndInput;
		private readonly NetOpensCoverageFinder m_finder;
		private readonly DirectAccessFinder m_accessFinder;

		public NonLogicXJEasePropagator(IQueryJtagProfile queryProfile, IQueryPreferredDriverAndInput queryDriverInput, DirectAccessFinder accessFinder, NetOpensCoverageFinder finder) {
			m_queryProfile = queryProfile;
			m_queryPreferredDriverAndInput = queryDriverInput;
			m_finder = finder;
			m_accessFinder = accessFinder;
		}

		public void PropagateXJEaseCoverage(NCNetBase net, System.Threading.CancellationToken token) {
			// The null profile runs first, then each named profile; cancellation is checked only
			// before each named profile.
			PropagateXJEaseInProfile(net, null, token);
			foreach (var profileName in m_queryProfile.AllProfiles) {
				token.ThrowIfCancellationRequested();
				PropagateXJEaseInProfile(net, profileName, token);
			}
		}

		public void PropagateXJEaseInProfile(NCNetBase net, string profile, System.Threading.CancellationToken token) {
			// A net counts as inaccessible when none of its pins is a JTAG pin or external
			// hardware in this profile.
			if (IsNetInaccessableInProfile(net, profile)) {
				ClearAllCoverageExceptFunctional(net, profile);
				return;
			}

			if (net is NCSuperNet superNet) {
				// The returned providers are not kept; the call is made for its effect of linking
				// connector pins to their providers.
				m_finder.CalculateXJEaseOpensCoverageFromConnectors(superNet, token, profile);
			}

			var finder = new XJEaseProviderDriverPinFinder(m_queryPreferredDriverAndInput, net, profile);
			var shortStuck = GetShortStuckHighStuckLowToPropagate(net, profile, finder);
			// Pull pin coverage is attempted only when the net has exactly one pull.
			var shouldApplyOpensToPullPin = net.PullCount == 1;
			var pinsOnNet = net.GetConnectedPins().ToList();
			var propagateToJtagPins = new Dictionary<NCPin, List<ITestCoverProvider>>();

			// Groups providers by the pin they should propagate to; a null pin is ignored.
			void AddProviderToDictionary(NCPin jtagPin, ITestCoverProvider provider) {

				if (jtagPin == null)
					return;

				if (!propagateToJtagPins.ContainsKey(jtagPin)) {
					propagateToJtagPins[jtagPin] = new List<ITestCoverProvider> { provider };
				}
				else {
					propagateToJtagPins[jtagPin].Add(provider);
				}

			}


			foreach (var pin in pinsOnNet) {
				// MCD core pins neither contribute Opens coverage nor receive the shared
				// short/stuck provider.
				if (pin.Component.ComponentType == NCCompType.MCDCorePin) {
					continue;
				}
				var pinToCheckXJEaseCoverage = pin.GetProvidersFromProfileWithCoverage( profile, new[] { NcTestCoverage.Opens });
				var xJEaseCoverage = pinToCheckXJEaseCoverage.Where(p => p.SourceType.IsXJEaseTestOrMax());
				foreach (var xJEaseProvider in xJEaseCoverage) {
					// Example: a provider whose driver and input resolve to pins A and B is listed
					// under both pins; when both resolve to A, it is listed once.
					var (driverPin, inputPin) = finder.GetDriverAndInput(xJEaseProvider, pin);

					AddProviderToDictionary(driverPin, xJEaseProvider);

					if (driverPin != inputPin)
						AddProviderToDictionary(inputPin, xJEaseProvider);

				}
				if (shortStuck != null) {
					// The same provider instance is added to every pin that is not an MCD core
					// pin.
					pin.AddTestCoverage(shortStuck);
				}
			}

			PropagateOpensCoverToJtagPins(propagateToJtagPins , profile);

			if (shouldApplyOpensToPullPin) {
				PropagateOpenCoverToPullPin(net , propagateToJtagPins, profile);
			}
		}

		private bool IsNetInaccessableInProfile(NCNetBase net, string profile) {
			return !net.GetConnectedPins().Any(p => m_accessFinder.IsJtagOrExternal(p, profile));
		}

		private static void ClearAllCoverageExceptFunctional(NCNetBase net, string profile) {
			foreach (var pin in net.GetConnectedPins()) {
				// The filter selects only this profile's providers from XJEase or Max sources;
				// functional coverage is kept.
				pin.ClearAllButFunctionalCoverage(p => p.Profile == profile && p.SourceType.IsXJEaseTestOrMax());
			}
		}

		private static ITestCoverProvider GetShortStuckHighStuckLowToPropagate(NCNetBase net, string profile, XJEaseProviderDriverPinFinder finder) {

			var coverProviders = new List<ITestCoverProvider>();
			foreach (var pin in net.GetConnectedPins()) {
				// A provider counts only when the finder can resolve a driver or input for it on
				// that pin. If none are found, the method returns null and no short/stuck coverage
				// is added.
				var xJEaseShortCoverage = pin.GetXJEaseProvidersFromProfileWithCoverage(profile, new[] { ShortHighLow });
				coverProviders.AddRange( xJEaseShortCoverage.Where( p => finder.HasPinDriverOrInput(p , pin) ));
			}

			if (coverProviders.Count != 0) {
				return new PropagatingTestCoverProvider("NetCoverageFromTest", ShortHighLow, coverProviders) { Profile = profile };
			}

			return null;
		}

		private static void PropagateOpensCoverToJtagPins(Dictionary<NCPin, List<ITestCoverProvider>> pinsAndProviders , string profile) {
			foreach (var kv in pinsAndProviders) {
				if (kv.Value.Count > 0) {
					// Each pin gets one new Opens provider that depends on all the providers
					// gathered for it.
					AddOpensCoverageToPin("non-Logic Opens Cover", profile, kv.Key, kv.Value);
				}
			}
		}

		private static void AddOpensCoverageToPin(string name, string profile, NCPin pin, IEnumerable<ITestCoverProvider> dependencies) {
			var provider = new PropagatingTestCoverProvider(name, NcTestCoverage.Opens, dependencies) {
				Profile = profile
			};
			provider.AddPin(pin);
			pin.AddTestCoverage(provider);
		}

		private void PropagateOpenCoverToPullPin(NCNetBase net, Dictionary<NCPin, List<ITestCoverProvider>> driverPins , string profile) {

			// A pin can detect an open on the pull if it has an input scan cell, sits on an
			// external hardware board, or is asymmetric and pulled to its disabled level.
			bool JtagPinValidForOpensDetectionOnPull(NCPin pin) => pin.ScanCellI != null ||
																   pin.Component.Board.IsExternalHardware ||
																   IsPinAsymmetricAndCorrectlyPulled(pin);

			// Asymmetric means the output cell also serves as the control cell. Example: with
			// DisableValue true the net must float to Logic1, and with DisableValue false it must
			// float to Logic0.
			bool IsPinAsymmetricAndCorrectlyPulled(NCPin pin) => pin.ScanCellO != null && 
																 pin.ScanCellO == pin.ScanCellC &&
																 ((pin.ScanCellO.DisableValue && net.FloatValue == FloatValue.Logic1) ||
																  (!pin.ScanCellO.DisableValue && net.FloatValue == FloatValue.Logic0));



			// Stops at the first pin that qualifies, so at most one pull pin provider is added,
			// and it depends only on that pin's providers.
			foreach (var pin in driverPins.Keys) {
				var potentialCovers = driverPins[pin];

				if (potentialCovers.Count == 0) {
					continue;
				}

				if (JtagPinValidForOpensDetectionOnPull(pin)) {
					var con = net.PullConnectors.First();
					// Coverage goes on the first pin of the pull connector that is not on a power
					// or ground net.
					var firstNonPowerPinOnPull = con.Pins.First(p => !p.Net.IsPowerGround);
					AddOpensCoverageToPin("Opens Cover on Pull - XJEase", profile, firstNonPowerPinOnPull, potentialCovers);
					return;
				}
			}
		}
	}

}

/*
 * Creates Opens-coverage providers and links them to pins in both directions: each pin is added to
 * its provider and the provider is added to the pin. Coverage comes from pull connectors, from
 * connectors on super nets (checked under XJEase or connection-test rules), from coupling
 * capacitors, and from JTAG test pins directly. The DirectAccessFinder passed in decides which
 * pins count as JTAG pins or external hardware test points, so one instance reflects a single
 * external hardware setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;
using MELMELIA.TestCoverage.OpensCoverageCheck;

namespace MELMELIA.TestCoverage {
	internal class NetOpensCoverageFinder {
		private const string PullCover = "Pull resistors";
		private const string ConnectionTest = "Connection Test";
		private const string XJEasePropagation = "XJEase";
		private readonly IQueryJtagProfile m_queryProfile;
		private readonly IQueryPreferredDriverAndInput m_queryPreferredDriver;
		private readonly DirectAccessFinder m_directAccessFinder;

		public NetOpensCoverageFinder(IQueryJtagProfile profileQuery, DirectAccessFinder directAccessFinder) {
			// The preferred driver query is used only by the XJEase connector checks.
			m_queryPreferredDriver = new QueryPreferredDriverAndInput( directAccessFinder );
			m_queryProfile = profileQuery;
			m_directAccessFinder = directAccessFinder;
		}

		public ITestCoverProvider ApplyOpensCoverToNetTestPins(NCNetBase net, string profile = null, ITestCoverProvider provider = null) {
			// Categorised nets get no coverage, and the caller receives null.
			if (net.IsCategorised) {
				return null;
			}

			// The filter is lazy: each pin is tested against the access finder as
			// GetOpensCoverProvider enumerates it. When a provider is passed in, matching pins are
			// added to it instead of to a new one.
			var jtagPins = net.GetConnectedPins().Where(p => m_directAccessFinder.IsValidJtagPinOrExternalHWTestpoint(p, profile));
			return GetOpensCoverProvider(ConnectionTest, "Opens cover from logic", jtagPins , provider);
		}

		public ITestCoverProvider GetSinglePinNetOpensCoverage(NCNetBase net) {
			return GetOpensCoverProvider("OpenCover", "single-pin-untestable", net.GetConnectedPins(), null);
		}

		/// <summary>
		/// Iterator method, so nothing runs and no pin gets coverage until the result is
		/// enumerated. It yields nothing when the net's constant value conflicts with floating or
		/// when no pin is a valid JTAG input or external test point. Otherwise it yields one
		/// provider per pull connector, holding that connector's pins that are not on power or
		/// ground nets.
		/// </summary>
		public IEnumerable<ITestCoverProvider> CalculateOpensCoverageFromPullConnections(NCNetBase net, string profile = null) {
			if (net.DoesConstantValueConflictWithFloat()) {
				yield break;
			}
			var jtagPinConnected = false;
			foreach (var pin in net.GetConnectedPins()) {
				if (m_directAccessFinder.IsValidJtagInputPinOrExternalHWTestpoint(pin, profile)) {
					jtagPinConnected = true;
					break;
				}
			}
			if (jtagPinConnected) {
				foreach (var pullConnector in net.PullConnectors) {
					var pins = pullConnector.Pins.Where(p => !p.Net.IsPowerGround);
					yield return GetOpensCoverProvider(ConnectionTest, PullCover, pins);
				}
			}
		}

		public IEnumerable<ITestCoverProvider> CalculateXJEaseOpensCoverageFromConnectors(NCSuperNet superNet, CancellationToken token, string profile = null) {
			SuperNetConnectionOpensCoverageCheck getCheck(NCConnector con) => new XJEaseSuperNetConnectionOpensCoverageCheck(con, superNet, m_queryProfile, profile, m_directAccessFinder, m_queryPreferredDriver);
			return ApplyCheckToSuperNetConnectors(superNet, getCheck, token);
		}

		public IEnumerable<ITestCoverProvider> CalculateConnTestOpensCoverageFromConnectors(NCSuperNet superNet, IConnectionTestCoverGroup group, CancellationToken token) {
			SuperNetConnectionOpensCoverageCheck getCheck(NCConnector con) => new ConnTestSuperNetConnectionOpensCoverageCheck(con, superNet, m_queryProfile, group, m_directAccessFinder);
			return ApplyCheckToSuperNetConnectors(superNet, getCheck, token);
		}

		public IEnumerable<ITestCoverProvider> CalculateOpensCoverageFromCouplingCapacitors(NCCoupledNet coupledNet, IConnectionTestCoverGroup group, CancellationToken token) {
			var providers = new List<ITestCoverProvider>();

			// Each coupling gets its own provider with a coupling-specific check, attached to
			// every pin of that coupling.
			foreach (var coupling in coupledNet.Connectors) {
				token.ThrowIfCancellationRequested();
				var check = new CoupledConnectionOpensCoverageCheck(coupling, m_queryProfile, group, m_directAccessFinder);
				var provider = new ConnectionOpensCoverProvider("Coupling Capacitors", coupling.ToString(), check);
				foreach (var pin in coupling.Pins) {
					provider.AddPin(pin);
					pin.AddTestCoverage(provider);
				}
				providers.Add(provider);
			}
			
			// Next, the super nets reached through coupling pins get connector coverage. Nothing
			// is de-duplicated, so a super net reached through several pins is processed once for
			// each of them.
			foreach (var connectedSuperNet in GetSuperNetsOnCouplingConnectors(coupledNet)) {
				providers.AddRange(CalculateConnTestOpensCoverageFromConnectors(connectedSuperNet, group, token));
			}

			return providers;
		}

		private IEnumerable<NCSuperNet> GetSuperNetsOnCouplingConnectors(NCCoupledNet coupledNet) {
			// OfType drops pins whose net has no NCSuperNet.
			return coupledNet.Connectors.SelectMany(c => c.Pins.Select(p => p.Net.SuperNet).OfType<NCSuperNet>());
		}

		public ITestCoverProvider GetOpensCoverProvider(string devName, string busName, IEnumerable<NCPin> pins, ITestCoverProvider provider = null) {
			// With no provider given, a new bus provider covering Opens is made; a provider passed
			// in keeps its own Cover.
			provider ??= new BusTestCoverProvider(devName, busName) { Cover = NcTestCoverage.Opens };
			foreach (var pin in pins) {
				provider.AddPin(pin);
				pin.AddTestCoverage(provider);
			}

			return provider;
		}

		/// <summary>
		/// Builds the whole list before returning, so pins are linked to providers at call time
		/// even if the caller ignores the result. On cancellation an OperationCanceledException is
		/// thrown, and providers already attached stay on their pins.
		/// </summary>
		private IEnumerable<ITestCoverProvider> ApplyCheckToSuperNetConnectors(NCSuperNet superNet, Func<NCConnector, SuperNetConnectionOpensCoverageCheck> getCheck, CancellationToken token) {
			var providers = new List<ITestCoverProvider>();

			foreach (var c in superNet.Connectors) {
				token.ThrowIfCancellationRequested();
				// Entries on the super net that are not NCConnector are skipped.
				if (c is not NCConnector con) {
					continue;
				}

				var check = getCheck.Invoke(con);
				// The source name follows the check type: XJEase checks report as XJEase, all
				// others as Connection Test.
				var sourceName = check is XJEaseSuperNetConnectionOpensCoverageCheck ? XJEasePropagation : ConnectionTest;
				var provider = new ConnectionOpensCoverProvider(sourceName, c.ToString(), check);
				foreach (var pin in con.Pins) {
					// Coverage goes on the pin returned by GetPinOrMcdCorePin rather than directly
					// on the connector pin.
					var actualPin = pin.GetPinOrMcdCorePin();
					provider.AddPin(actualPin);
					actualPin.AddTestCoverage(provider);
				}
				providers.Add(provider);
			}
			return providers;
		}
	}
}

/*
 * Builds the coverage analysers for nets and logic blocks. Each one is wired to a shared JTAG
 * profile query and to one of three direct access finders, which differ only in which external
 * hardware they allow. Connection-test net analysers are cached per cover group, while logic
 * analysers and the XJEase propagator are built fresh on each call. Every logic analyser created
 * between calls to Reset shares the faulty-logic cache and the always-driven cache.
 */
using System;
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage {
	internal class NetAndLogicAnalyserFactory {
		/// <summary>
		/// Holds one ClassifyJtag per cover group, with the group as the dictionary key, so a
		/// second request for an equal group returns the first analyser.
		/// </summary>
		private readonly Dictionary<IConnectionTestCoverGroup, ClassifyJtag> m_netAnalysers = new Dictionary<IConnectionTestCoverGroup, ClassifyJtag>();
		/// <summary>
		/// Not readonly because Reset swaps in a new instance; analysers built before Reset were
		/// handed the previous instance.
		/// </summary>
		private FaultyLogicCache m_logicCache = new FaultyLogicCache();
		private readonly DirectAccessFinder m_accessFinderWithConnTestExternalHardwareSettings;
		private readonly DirectAccessFinder m_accessFinderWithAllEnabledExternalHardware;
		private readonly DirectAccessFinder m_accessFinderWithAllExternalHardwareDisabled;
		private readonly NetOpensCoverageFinder m_opensCoverageFinderWithAllExternalHardwareEnabled;
		private readonly IQueryJtagProfile m_queryProfile;
		private readonly TestCoverageAnalysisParams m_params;
		private readonly AlwaysDrivenJtagOrExternalCache m_drivenByJtagOrExternalCache;

		public NetAndLogicAnalyserFactory(IQueryJtagProfile queryProfile, TestCoverageAnalysisParams parameters) {
			m_queryProfile = queryProfile;
			m_params = parameters;
			m_accessFinderWithConnTestExternalHardwareSettings = new DirectAccessFinder(m_queryProfile, m_params.EnabledExternalHardwareForConnTest );
			m_accessFinderWithAllEnabledExternalHardware = new DirectAccessFinder(m_queryProfile, m_params.EnabledExternalHardware);
			m_accessFinderWithAllExternalHardwareDisabled = new DirectAccessFinder(m_queryProfile, m_params.AllExternalHardwareDisabled);
			// Shared by every XJEase logic analyser. Connection-test logic analysers instead get
			// their own opens finder, built on the access finder chosen for their group.
			m_opensCoverageFinderWithAllExternalHardwareEnabled = new NetOpensCoverageFinder(m_queryProfile, m_accessFinderWithAllEnabledExternalHardware);
			m_drivenByJtagOrExternalCache = new AlwaysDrivenJtagOrExternalCache(m_queryProfile);
		}

		/// <summary>
		/// Each call builds a new opens finder and driver/input query, both using the access finder
		/// that allows all enabled external hardware.
		/// </summary>
		public NonLogicXJEasePropagator GetNetXJEasePropagator() {
			var opensCoverageFinder = new NetOpensCoverageFinder(m_queryProfile, m_accessFinderWithAllEnabledExternalHardware);
			var queryDriverInputFromFinder = new QueryPreferredDriverAndInput(m_accessFinderWithAllEnabledExternalHardware);
			return new NonLogicXJEasePropagator(m_queryProfile, queryDriverInputFromFinder, m_accessFinderWithAllEnabledExternalHardware, opensCoverageFinder);
		}

		public ClassifyJtag GetNetConntestAnalyser(IConnectionTestCoverGroup group) {
			if (m_netAnalysers.TryGetValue(group, out var existingAnalyser)) {
				return existingAnalyser;
			}

			var accessFinder = GetFinderForGroupType(group);
			var newAnalyser = new ClassifyJtag(m_queryProfile, accessFinder, group);
			m_netAnalysers.Add(group, newAnalyser);
			return newAnalyser;
		}

		public LogicBlockTestCoverageAnalyser GetXJEaseLogicAnalyser(NCLogicBlock block, string profile) {
			return new XJEaseLogicBlockTestCoverageAnalyser(block, m_queryProfile, profile, m_logicCache, m_opensCoverageFinderWithAllExternalHardwareEnabled, m_accessFinderWithAllEnabledExternalHardware, m_drivenByJtagOrExternalCache);
		}

		public LogicBlockTestCoverageAnalyser GetConntestLogicAnalyser(NCLogicBlock block, IConnectionTestCoverGroup group) {
			var accessFinder = GetConntestLogicFinder(group);
			var opensFinder = new NetOpensCoverageFinder(m_queryProfile, accessFinder);
			return new ConnTestLogicBlockTestCoverageAnalyser(block, m_queryProfile, group, m_logicCache, opensFinder, accessFinder, m_drivenByJtagOrExternalCache);
		}

		/// <summary>
		/// Clears the cached group analysers and the driven cache and replaces the logic cache; the
		/// three access finders and the shared opens finder are kept.
		/// </summary>
		public void Reset() {
			m_logicCache = new FaultyLogicCache();
			m_netAnalysers.Clear();
			m_drivenByJtagOrExternalCache.Clear();
		}

		private DirectAccessFinder GetFinderForGroupType(IConnectionTestCoverGroup group) {
			// A group with a Max source uses all enabled external hardware; any other group uses
			// the external hardware enabled for connection test.
			var isMaxGroup = IsMaxGroup(group);
			return isMaxGroup ? m_accessFinderWithAllEnabledExternalHardware : m_accessFinderWithConnTestExternalHardwareSettings ;
		}

		private bool IsMaxGroup(IConnectionTestCoverGroup group) {
			return group.Source.Type == CoverageSourceType.Max;
		}

		private DirectAccessFinder GetConntestLogicFinder(IConnectionTestCoverGroup group) {
			var isMaxGroup = IsMaxGroup( group );
			// Only non-Max groups can fall back to the finder with all external hardware disabled,
			// and only when EnableExternalPinLogicTesting returns false; because of
			// short-circuiting it is only ever called with false. Example: a non-Max group with
			// external pin logic testing off gets the all-disabled finder, and with it on gets the
			// connection-test finder; a Max group always gets the all-enabled finder.
			var excludeExternalTesting = !isMaxGroup && !m_params.EnableExternalPinLogicTesting(isMaxGroup);
			return excludeExternalTesting ? m_accessFinderWithAllExternalHardwareDisabled : GetFinderForGroupType(group);
		}
	}
}

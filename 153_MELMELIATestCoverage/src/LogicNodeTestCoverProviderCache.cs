using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;
using MELMELIA.NetClasses.TestCoverage;
using MELMELIA.ProjectClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.TestCoverage
{
    /// <summary>
    /// Querying test providers that drive/read logic pins / the logic block is a common need in the analysis. Once determined,
    /// this component caches the results so we don't have to redo them.
    /// </summary>
    internal class LogicNodeTestCoverProviderCache
    {
        private readonly IQueryNodeDefaultDriverOrInput m_queryDefaultDriverOrInput;
        private readonly NCLogicBlock m_block;
        private readonly LogicBlockSource m_blockSource;
        private readonly string m_profile;

        // Cache for data we've already acquired
        private readonly Dictionary<ILogicBlockNode, List<ITestCoverProvider>> m_providers = new Dictionary<ILogicBlockNode, List<ITestCoverProvider>>();
        private readonly Dictionary<ILogicBlockNode, NcTestCoverage> m_testDeviceCoverages = new Dictionary<ILogicBlockNode, NcTestCoverage>();
        /// <summary>
        /// Set once the full coverage pass completes; later node changes in the block are not
        /// picked up.
        /// </summary>
        private bool m_foundAllTestCoverageOnNodes;

        public LogicNodeTestCoverProviderCache(IQueryNodeDefaultDriverOrInput queryDefault, NCLogicBlock block, string profile)
        {
            m_queryDefaultDriverOrInput = queryDefault;
            m_block = block;
            m_profile = profile;
            m_blockSource = new LogicBlockSource(m_block);
        }

        public IEnumerable<ITestCoverProvider> GetProvidersFromNodeNet(ILogicBlockNode node, Func<NcTestCoverage, bool> selector)
        {
            if (m_providers.TryGetValue(node, out List<ITestCoverProvider> nodeProviders))
            {
                return GetFilteredList(node, nodeProviders, selector);
            }

            // Fetched with an accept-all filter so the cached list is independent of the caller's
            // selector.
            List<ITestCoverProvider> providers = node.LogicBlockRelevantNet.GetCoverProvidersFromTestDevices(m_profile, _ => true);
            m_providers[node] = providers;

            // Returns a lazy sequence; the selector runs each time it is enumerated.
            return GetFilteredList(node, providers, selector);
        }

        /// <summary>
        /// Return the total test cover we can exercise on the given node, from valid test device test covers only
        /// </summary>
        public NcTestCoverage GetTotalCoverageOnNodeNet(ILogicBlockNode node)
        {
            FindAllTestDeviceCoverageOnNodeNets();
            if (m_testDeviceCoverages.TryGetValue(node, out NcTestCoverage testCoverage))
            {
                return testCoverage;
            }

            // Nodes with no providers, or whose net is not a signal net, report None rather than
            // being absent.
            return NcTestCoverage.None;
        }

        /// <summary>
        /// Find those block nodes that have coverage from the chosen TestCoverage item
        /// </summary>
        public IEnumerable<ILogicBlockNode> GetNodesWithTestCoverageFromDevice(NcTestCoverage coverage)
        {
            FindAllTestDeviceCoverageOnNodeNets();
            foreach (ILogicBlockNode node in m_testDeviceCoverages.Keys)
            {
                // A node is included when its combined cover has the requested cover, per
                // HasCover.
                if (m_testDeviceCoverages[node].HasCover(coverage))
                {
                    yield return node;
                }
            }
        }

        public List<ITestCoverProvider> GetProvidersWherePinIsReader(ILogicBlockNode node, Func<NcTestCoverage, bool> selector)
        {
            return GetSelectedProvidersFromNodeNet(node, selector, ProviderHasPinAsReader);
        }

        public bool ProviderHasPinAsReader(ILogicBlockNode node, ITestCoverProvider provider, out NCPin readerPin)
        {
            // The first applicable override with a reader set decides the answer; later overrides
            // are not consulted even if they would disagree.
            foreach (IBusAccessOverride busOverride in GetOverridesThatApplyToProviderAndNode(node, provider))
            {
                // Test device has a tap/external for a reader pin, use that instead
                if (busOverride.Reader != BusAccessSource.Null)
                {
                    // readerPin comes from the override here, otherwise from the default query.
                    return busOverride.HasJtagOrExternalPinAsReader(out readerPin);
                }
            }

            // Otherwise use the defaults - the saved TAP for JTAG nets or the first suitable MUX input/output for non-JTAG nets
            return m_queryDefaultDriverOrInput.PinIsReaderForNode(node, out readerPin);
        }

        public bool ProviderHasPinAsReader(ILogicBlockNode node, ITestCoverProvider provider)
        {
            return ProviderHasPinAsReader(node, provider, out NCPin _);
        }

        public List<ITestCoverProvider> GetProvidersWherePinIsDriver(ILogicBlockNode node, Func<NcTestCoverage, bool> selector)
        {
            return GetSelectedProvidersFromNodeNet(node, selector, ProviderHasPinAsDriver);
        }

        public bool ProviderHasPinAsDriver(ILogicBlockNode node, ITestCoverProvider provider, out NCPin driverPin)
        {
            // Same rule as the reader case: the first applicable override with a writer wins.
            foreach (IBusAccessOverride busOverride in GetOverridesThatApplyToProviderAndNode(node, provider))
            {
                // Test device has a tap/external for a driver pin, use that instead
                if (busOverride.Writer != BusAccessSource.Null)
                {
                    return busOverride.HasJtagOrExternalPinAsDriver(out driverPin);
                }
            }

            // Otherwise use the defaults - the saved TAP for JTAG nets or the first suitable MUX input/output for non-JTAG nets
            return m_queryDefaultDriverOrInput.PinIsDriverForNode(node, out driverPin);
        }

        public bool ProviderHasPinAsDriver(ILogicBlockNode node, ITestCoverProvider provider)
        {
            return ProviderHasPinAsDriver(node, provider, out NCPin _);
        }

        public List<ITestCoverProvider> GetProvidersWhereBlockIsReader(ILogicBlockNode node, Func<NcTestCoverage, bool> selector)
        {
            return GetSelectedProvidersFromNodeNet(node, selector, ProviderHasBlockAsReader);
        }

        public bool ProviderHasBlockAsReader(ILogicBlockNode node, ITestCoverProvider provider)
        {
            // An override whose reader is not this block's source returns false, without falling
            // back to the defaults.
            foreach (IBusAccessOverride busOverride in GetOverridesThatApplyToProviderAndNode(node, provider))
            {
                // Test device has explicit access reader pin
                if (busOverride.Reader != BusAccessSource.Null)
                {
                    return SourceIsLogicBlock(busOverride.Reader);
                }
            }

            // Otherwise use the defaults - the saved block for the nets
            return m_queryDefaultDriverOrInput.BlockIsReaderForNode(node);
        }

        public List<ITestCoverProvider> GetProvidersWhereBlockIsDriver(ILogicBlockNode node, Func<NcTestCoverage, bool> selector)
        {
            return GetSelectedProvidersFromNodeNet(node, selector, ProviderHasBlockAsDriver);
        }

        public bool ProviderHasBlockAsDriver(ILogicBlockNode node, ITestCoverProvider provider)
        {
            // An override with a writer set that is not this block returns false without
            // consulting the defaults.
            foreach (IBusAccessOverride busOverride in GetOverridesThatApplyToProviderAndNode(node, provider))
            {
                // Test device has explicit access driver pin
                if (busOverride.Writer != BusAccessSource.Null)
                {
                    return SourceIsLogicBlock(busOverride.Writer);
                }
            }

            // Otherwise use the defaults - the saved block for the nets
            return m_queryDefaultDriverOrInput.BlockIsDriverForNode(node);
        }

        /// <summary>
        /// Filter the datastructure in a way LINQ couldn't do CPU efficiently
        /// </summary>
        private IEnumerable<ITestCoverProvider> GetFilteredList(ILogicBlockNode node, IList<ITestCoverProvider> providers, Func<NcTestCoverage, bool> filter)
        {
            foreach (ITestCoverProvider prov in providers)
            {
                // Only select test cover that apply specifically to this net - some test devices may cover more than one supernet
                IEnumerable<NCPin> matchingPins = prov.PinsCovered.Where(p => p.Net.SuperNet == node.LogicBlockRelevantNet.SuperNet);
                // A provider is kept if any of its pins on this supernet has valid cover passing
                // the filter; pins on other supernets are ignored.
                if (matchingPins.Any(p => filter(prov.ValidCover(p))))
                {
                    yield return prov;
                }
            }
        }

        /// <summary>
        /// Returns all bus overrides for the given provider and node
        /// </summary>
        private IEnumerable<IBusAccessOverride> GetOverridesThatApplyToProviderAndNode(ILogicBlockNode node, ITestCoverProvider provider)
        {
            foreach (IBusAccessOverride busOverride in provider.BusAccessOverrides)
            {
                if (BusOverrideAppliesToProvider(provider, busOverride, node))
                {
                    yield return busOverride;
                }
            }
        }

        /// <summary>
        /// Check that an override is valid for this specific node drive
        /// </summary>
        private bool BusOverrideAppliesToProvider(ITestCoverProvider provider, IBusAccessOverride busAccessOverride, ILogicBlockNode node)
        {
            // Override applies only if its bus name matches the provider and its bus index is in
            // range and points at a pin on the node's supernet; the range check guards the
            // indexer.
            return provider.Name == busAccessOverride.BusName &&
                provider.PinsCovered.Count > busAccessOverride.BusIndex &&
                provider.PinsCovered[busAccessOverride.BusIndex].LogicBlockRelevantNet.SuperNet == node.LogicBlockRelevantNet.SuperNet;
        }

        private bool SourceIsLogicBlock(IBusAccessSource source)
        {
            if (source is IHasLogicBlock asLogicBlock)
            {
                // Compared against a LogicBlockSource built once from m_block, so this relies on
                // LogicBlockSource equality, not reference identity.
                return asLogicBlock.LogicBlock.Equals(m_blockSource);
            }

            return false;
        }

        /// <summary>
        /// Get a list of test device providers tied to the node's supernet that satisfy the provider selector
        /// </summary>
        private List<ITestCoverProvider> GetSelectedProvidersFromNodeNet(ILogicBlockNode node,
            Func<NcTestCoverage, bool> coverSelector, Func<ILogicBlockNode, ITestCoverProvider, bool> providerSelector)
        {
            List<ITestCoverProvider> result = new List<ITestCoverProvider>();

            foreach (ITestCoverProvider provider in GetProvidersFromNodeNet(node, coverSelector))
            {
                if (providerSelector(node, provider))
                {
                    result.Add(provider);
                }
            }

            return result;
        }

        /// <summary>
        /// Get cover that can be exercised by test device provided access only for all nodes
        /// </summary>
        private void FindAllTestDeviceCoverageOnNodeNets()
        {
            if (m_foundAllTestCoverageOnNodes)
            {
                return;
            }

            foreach (ILogicBlockNode lbNode in m_block.Nodes)
            {
                // Only signal nets are gathered; power, ground and other categories never appear
                // in m_testDeviceCoverages.
                if (lbNode.LogicBlockRelevantNet.Category == NetCategory.SignalNet)
                {
                    IEnumerable<ITestCoverProvider> providers = GetProvidersFromNodeNet(lbNode, coverage => true);

                    foreach (ITestCoverProvider provider in providers)
                    {
                        if (!m_testDeviceCoverages.ContainsKey(lbNode))
                        {
                            // First provider seeds the entry; later ones OR in their cover, so the
                            // total is the union over providers.
                            m_testDeviceCoverages[lbNode] = provider.Cover;
                        }
                        else
                        {
                            m_testDeviceCoverages[lbNode] |= provider.Cover;
                        }
                    }
                }
            }

            m_foundAllTestCoverageOnNodes = true;
        }
    }
}

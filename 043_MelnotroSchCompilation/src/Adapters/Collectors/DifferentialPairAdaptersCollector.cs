/*
 * Turns the differential pair records held in the compiled data into adapters, one adapter per
 * record. Each adapter gets the positive and negative nets found through the supplied provider by
 * signal id. The result is sorted by name. If compiledData is null or has no pair collector, an
 * empty list is returned.
 */
using System;
using System.Collections.Generic;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class DifferentialPairAdaptersCollector : ObjectClassAdaptersCollector
    {
        private readonly DocumentBaseAdapter documentBaseAdapter;
        private readonly CompiledData compiledData;
        /// <summary>
        /// Maps a signal id to its net adapter. When it returns null, that side of the pair gets no
        /// net.
        /// </summary>
        private readonly Func<Layer3Id, NetAdapter> netsProvider;

        public DifferentialPairAdaptersCollector(DocumentBaseAdapter documentBaseAdapter, CompiledData compiledData, Func<Layer3Id, NetAdapter> netsProvider)
        {
            this.documentBaseAdapter = documentBaseAdapter;
            this.compiledData = compiledData;
            this.netsProvider = netsProvider;
        }

        public IReadOnlyList<DifferentialPairAdapter> CollectDifferentialPairAdapters()
        {
            var differentialPairAdapters = new List<DifferentialPairAdapter>();
            var differentialPairInfosCollector = compiledData?.GetDifferentialPairInfosCollector();
            if (differentialPairInfosCollector != null)
            {
                var differentialPairInfos = differentialPairInfosCollector.GetDifferentialPairInfos();
                foreach (var differentialPairInfo in differentialPairInfos)
                {
                    // Each pair keeps a reference to its source record and takes its name from it,
                    // with a fresh Layer3Id.
                    var differentialPairAdapter = new DifferentialPairAdapter(Layer3Id.Create(), differentialPairInfo.Name,
                                                                              documentBaseAdapter, differentialPairInfo);
                    // The positive net is added before the negative one. A missing signal or an
                    // unknown net id is skipped without error, so a pair can end up with one net
                    // or none.
                    AddNetToDifferentialPair(differentialPairInfo.PositiveSignal, differentialPairAdapter);
                    AddNetToDifferentialPair(differentialPairInfo.NegativeSignal, differentialPairAdapter);

                    differentialPairAdapters.Add(differentialPairAdapter);
                }
            }

            SortObjectClassAdapters(differentialPairAdapters);
            return differentialPairAdapters;

            // A local function that reads netsProvider. Each net is added under the signal's full
            // name together with the signal's type.
            void AddNetToDifferentialPair(DifferentialPairInfoSignal signal, DifferentialPairAdapter differentialPair)
            {
                if (signal != null)
                {
                    var net = netsProvider(signal.Info.Id);
                    if (net != null)
                    {
                        differentialPair.AddNet(net, signal.Info.FullNameInfo.FullName, signal.Type);
                    }
                }
            }
        }
    }
}

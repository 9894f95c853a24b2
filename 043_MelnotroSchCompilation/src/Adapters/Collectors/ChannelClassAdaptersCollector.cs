/*
 * Builds one channel class for each logical schematic that appears as more than one physical
 * document. Each class is filled with those physical documents, keyed by their room names. The
 * classes come back sorted by name through the shared base-class sort.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;

namespace Melnotro.Sch.Compilation.Adapters.Collectors
{
    public class ChannelClassAdaptersCollector : ObjectClassAdaptersCollector
    {
        private readonly DocumentFlattenedAdapter documentFlattenedAdapter;

        public ChannelClassAdaptersCollector(DocumentFlattenedAdapter documentFlattenedAdapter)
        {
            this.documentFlattenedAdapter = documentFlattenedAdapter;
        }

        public IReadOnlyList<ChannelClassAdapter> CollectChannelClassAdapters()
        {
            var channelClassAdapters = new List<ChannelClassAdapter>();

            var documentLogicalAdapters = documentFlattenedAdapter.Project.GetDocumentLogicalAdapters();
            foreach (var documentLogicalAdapter in documentLogicalAdapters)
            {
                // Only logical documents with two or more physical copies count as channels, so a
                // sheet placed once produces no class at all.
                if (documentLogicalAdapter.DM_PhysicalDocumentCount() > 1)
                {
                    // The class takes the logical schematic's name and a fresh Layer3Id, and is
                    // owned by the flattened document rather than by any one physical copy.
                    var channelClassAdapter = new ChannelClassAdapter(Layer3Id.Create(), documentLogicalAdapter.Schematic.GetName(),
                                                                      documentFlattenedAdapter);
                    var documentPhysicalAdapters = documentLogicalAdapter.GetDocumentPhysicalAdapters();
                    foreach (var documentPhysicalAdapter in documentPhysicalAdapters)
                    {
                        // Each physical copy is added under its room name, so a sheet repeated as
                        // three channels gives one class with three entries.
                        channelClassAdapter.AddDocumentPhysical(documentPhysicalAdapter, documentPhysicalAdapter.DM_PhysicalRoomName());
                    }

                    channelClassAdapters.Add(channelClassAdapter);
                }
            }

            SortObjectClassAdapters(channelClassAdapters);
            return channelClassAdapters;
        }
    }
}

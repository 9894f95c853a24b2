/*
 * Records which PCB layer id each layer-stack-manager layer receives, in a collection keyed by
 * that layer's Id. Each entry starts with a PCB GUID equal to the layer's own Id and with no old
 * PCB layer, and callers may overwrite both later.
 */
using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    internal class LsmToPcbStackupMapping
    {
        public class LayerMap
        {
            public LayerMap(ILayer lsmLayer, Basic.TV7_Layer newPcbLayerId)
            {
                this.LsmLayer = lsmLayer;
                this.PcbGuid = lsmLayer.Id;
                this.NewPcbLayerId = newPcbLayerId;
                // NoLayer marks that no earlier PCB layer is known yet for this entry.
                this.OldPcbLayerId = PCB.V7_Layer.NoLayer().Data;
            }

            public ILayer LsmLayer { get; }

            public Guid PcbGuid { get; set; }

            public Basic.TV7_Layer NewPcbLayerId { get; }

            public Basic.TV7_Layer OldPcbLayerId { get; set; }
        }

        public Melnotro.Infrastructure.Collections.HashedCollection<System.Guid, LsmToPcbStackupMapping.LayerMap> LayerMapping { get; } = new Melnotro.Infrastructure.Collections.HashedCollection<Guid, LsmToPcbStackupMapping.LayerMap>(
        map => map.LsmLayer.Id);
    }
}

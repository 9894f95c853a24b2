/*
 * Declares the read-only view of a whole stackup on top of IStackupData. It exposes Guid-keyed
 * lists of layer stacks, stack templates, impedance profiles and branches, plus a
 * TransmissionLineId-keyed collection of transmission lines. Its lookups resolve ids to layers,
 * stack info, via spans, drill spans and transmission lines. The layer queries share one parameter
 * shape, so a caller can walk a whole stack, or step up or down from one layer, with the same
 * options.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using System.Collections.Generic;
    using Melnotro.ImpedanceCalculator;
    using Melnotro.Infrastructure.Collections;

    public interface IStackup : IStackupData
    {
        IReadOnlyHashedList<Guid, ILayerStack>              Stacks { get; }
        /// <summary>The main (design) stack, or the first one.</summary>
        ILayerStack                                         DefaultStack { get; }
        IReadOnlyHashedList<Guid, IImpedanceProfile>        ImpedanceProfiles { get; }
        IReadOnlyHashedList<Guid, IBranch>                  Branches { get; }
        /// <summary>
        /// Unlike the other members, this is keyed by TransmissionLineId rather than Guid, and is
        /// exposed as a hashed collection rather than a list.
        /// </summary>
        IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLine> TransmissionLines { get; }
        IReadOnlyHashedList<Guid, ILayerStack>              StackTemplates { get; }

        ILayerStackInfo                                     GetLayerStackInfo(Guid stackId);
        IReadOnlyHashedCollection<Guid, ILayerStackInfo>    GetLayerStackInfos();
                
        ILayer                                              GetLayer(LayerId layerId);

        /// <summary>
        /// skipDisabled defaults to false and filter to null, so omitting both applies neither
        /// option. The plural methods return sequences, and the singular ones return a single
        /// neighbouring layer.
        /// </summary>
        IEnumerable<ILayer>                                 GetLayersOfStack(Guid stackId, Boolean skipDisabled = false, Func<ILayer, Boolean> filter = null);
        IEnumerable<ILayer>                                 GetLayersAbove(LayerId layerId, Boolean skipDisabled = false, Func<ILayer, Boolean> filter = null);
        ILayer                                              GetLayerAbove(LayerId layerId, Boolean skipDisabled = false, Func<ILayer, Boolean> filter = null);
        IEnumerable<ILayer>                                 GetLayersBelow(LayerId layerId, Boolean skipDisabled = false, Func<ILayer, Boolean> filter = null);
        ILayer                                              GetLayerBelow(LayerId layerId, Boolean skipDisabled = false, Func<ILayer, Boolean> filter = null);
        IViaSpan                                            GetViaSpan(ViaSpanId viaSpanId);
        IDrillSpan                                          GetDrillSpan(DrillSpanId drillSpanId);
        ITransmissionLine                                   GetActualTransmissionLine(TransmissionLineId transmissionLineId);
        ITransmissionLine                                   GetRelatedTransmissionLinePlating(TransmissionLineId transmissionLineId);
        IEnumerable<ITransmissionLine>                      GetEnabledTransmissionLines();
        TLConfig                                            GetTransmissionLineConfiguration(TransmissionLineId transmissionLineId);
        ITransmissionLine                                   GetSymmetricTransmissionLine(TransmissionLineId transmissionLineId);
    }
}

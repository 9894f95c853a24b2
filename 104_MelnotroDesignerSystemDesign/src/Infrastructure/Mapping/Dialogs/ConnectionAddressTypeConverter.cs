/*
 * Builds the flat list of connection address models for a logical document: each connection is
 * expanded into physical connection wrappers, each wrapper is mapped to one model, and each end
 * pin with a pin net-name conflict is tied to that model. When all wrappers of a connection are
 * mapped, the unresolved conflicts on the first-pin side and on the last-pin side are turned into
 * module-net conflicts and set on the matching module net of their model. Created module conflicts
 * are kept in a cache on the instance, so a conflict reached both by itself and as another's pair
 * gives one shared object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Melnotro.Designer.SystemDesign.UI.Models.ConnectionManager;
using AutoMapper;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Dialogs
{
    internal class ConnectionAddressTypeConverter :
        ITypeConverter<Tuple<LogicalDocument, IComponentCompositionService>, IEnumerable<ConnectionAddressModel>>
    {
        public IEnumerable<ConnectionAddressModel> Convert(Tuple<LogicalDocument, IComponentCompositionService> source, IEnumerable<ConnectionAddressModel> destination, ResolutionContext context)
        {
            // One model is added per wrapper, in wrapper order across all connections, whether or
            // not it has conflicts.
            var result = new List<ConnectionAddressModel>();
            var parameters = source;
            var document = parameters.Item1;
            var compositionService = parameters.Item2;
            foreach (var connection in document.Connections)
            {
                // Wrappers are materialised once, because the same array is searched again when
                // filling conflicts for both directions.
                var wrappers = PhysicalConnectionWrapperFactory
                    .GetConnectionConnections(connection, compositionService, document.Context).ToArray();
                var fromConflictSources = new List<ConnectionConflictSource>();
                var toConflictSources = new List<ConnectionConflictSource>();
                foreach (var wrapper in wrappers)
                {
                    // The model is created before the conflict checks, so both conflict sources
                    // for this wrapper point to the same model instance.
                    var model = context.Mapper.Map<ConnectionAddressModel>(wrapper);
                    // A wrapper can add a conflict source on each end, so one model may appear in
                    // both lists.
                    var fromConflictSource = GetConflictByAffectedPin(wrapper.FirstPin, document);
                    if (fromConflictSource != null)
                    {
                        fromConflictSource.AddressModel = model;
                        fromConflictSources.Add(fromConflictSource);
                    }

                    var toConflictSource = GetConflictByAffectedPin(wrapper.LastPin, document);
                    if (toConflictSource != null)
                    {
                        toConflictSource.AddressModel = model;
                        toConflictSources.Add(toConflictSource);
                    }
                    result.Add(model);
                }
                // Runs only after every wrapper of this connection is mapped, since pairing and
                // mated-pin lookup search the whole connection's conflicts and wrappers.
                FillModelConflicts(fromConflictSources, wrappers, ConflictDirection.FromPin);
                FillModelConflicts(toConflictSources, wrappers, ConflictDirection.ToPin);
            }
            return result;
        }

        private void FillModelConflicts(List<ConnectionConflictSource> conflicts, PhysicalConnectionWrapper[] wrappers,
            ConflictDirection conflictDirection)
        {
            // Resolved conflicts get no module conflict, but they stay in the list and can still
            // be chosen as a pair below.
            foreach (var conflictSource in conflicts.Where(s => !s.Conflict.IsResolved))
            {
                var moduleNet = conflictDirection == ConflictDirection.FromPin
                    ? conflictSource.AddressModel.FromModuleNet
                    : conflictSource.AddressModel.ToModuleNet;
                // Pairs this conflict with the first one in the same direction whose current net
                // name equals this one's old name, both non-null; for example, old "A" to current
                // "B" pairs with a conflict whose current value is "A".
                var pairedConflictSource = conflicts.FirstOrDefault(
                    c => c.Conflict.CurrentValue == conflictSource.Conflict.OldValue && c.Conflict.CurrentValue != null &&
                         conflictSource.Conflict.OldValue != null);
                // The result is set on the From or To module net of this conflict's own address
                // model, chosen by direction.
                moduleNet.Conflict = CreateModuleConflictByConflictType(conflictSource, pairedConflictSource, wrappers,
                    conflictDirection);
            }
        }

        private ConnectionConflictSource GetConflictByAffectedPin(Pin pin, LogicalDocument logicalDocument)
        {
            // Only pin net-name conflicts count; any other conflict type found for the pin gives
            // null, so the pin is skipped.
            var netConflict = logicalDocument.FindConflictByObject(pin) as ConflictPinNetName;
            if (netConflict != null)
            {
                return new ConnectionConflictSource(netConflict);
            }
            return null;
        }

        /// <summary>
        /// Not cleared between Convert calls, so entries remain for the converter's lifetime; it
        /// also prevents the Add in CreateConflict from meeting an existing key.
        /// </summary>
        private readonly Dictionary<ConflictPinNetName, ModuleNetConflict> conflictCache =
            new Dictionary<ConflictPinNetName, ModuleNetConflict>();

        private IModuleNetConflict CreateModuleConflictByConflictType(ConnectionConflictSource conflictSource,
            ConnectionConflictSource pairConflictSource,
            PhysicalConnectionWrapper[] wrappers,
            ConflictDirection conflictDirection)
        {
            // Reuses an earlier module conflict when this conflict was already built, for instance
            // as another conflict's pair.
            var moduleConflict = conflictCache.ContainsKey(conflictSource.Conflict) ?
                conflictCache[conflictSource.Conflict]
                : CreateConflict(conflictSource, conflictDirection, wrappers);

            if (pairConflictSource == null)
            {
                return moduleConflict;
            }

            var pairedConflict = pairConflictSource.Conflict;
            // The pair is built with the same direction as the main conflict, since both come from
            // the same direction's list.
            var pairedModuleConflict = conflictCache.ContainsKey(pairedConflict) ?
                conflictCache[pairedConflict]
                : CreateConflict(pairConflictSource, conflictDirection, wrappers);
            // With a pair, the caller gets a wrapper holding both conflicts instead of the single
            // conflict.
            return new ModuleNetPairConflict(moduleConflict, pairedModuleConflict);
        }

        private ModuleNetConflict CreateConflict(ConnectionConflictSource conflictSource,
            ConflictDirection conflictDirection,
            PhysicalConnectionWrapper[] wrappers)
        {
            var conflict = conflictSource.Conflict;
            var result = new ModuleNetConflict(conflict.Id);
            var currentPin = conflict.Pin;
            // The conflict's own pin fills the side matching the direction and is marked as the
            // source; the other side is its mate in the same wrapper, if one exists.
            if (conflictDirection == ConflictDirection.FromPin)
            {
                result.FromPin = GetPinModel(currentPin, conflict);
                result.FromPin.IsConflictSource = true;
                // If no wrapper has this pin on the expected end, the opposite side stays unset.
                var currentWrapper = wrappers.FirstOrDefault(w => w.FirstPin == currentPin);
                var matedPin = currentWrapper?.LastPin;
                if (matedPin != null)
                {
                    result.ToPin = GetPinModel(matedPin, null);
                }
            }
            else
            {
                result.ToPin = GetPinModel(currentPin, conflict);
                result.ToPin.IsConflictSource = true;
                var currentWrapper = wrappers.FirstOrDefault(w => w.LastPin == currentPin);
                var matedPin = currentWrapper?.FirstPin;
                if (matedPin != null)
                {
                    result.FromPin = GetPinModel(matedPin, null);
                }
            }
            
            // Cached here so later lookups for this conflict, as itself or as a pair, reuse this
            // object.
            conflictCache.Add(conflict, result);
            result.SourceModel = conflictSource.AddressModel;
            return result;
        }

        private PinModel GetPinModel(Pin pin, ConflictPinNetName conflict)
        {
            // Missing component or owner gives 0 for the ids and null for the names, not an
            // exception.
            var result =  new PinModel
            {
                PartId = pin.Component?.Id ?? 0,
                PartName = pin.Component?.Designator,
                ModuleId = pin.Component?.Owner?.Id ?? 0,
                ModuleName = (pin.Component?.Owner as Module)?.Designator,
                PinId = pin.Id,
                PinName = pin.Name
            };
            // A conflict pin shows both current and old net names; a mated pin passed with null
            // conflict gets only its external net description.
            if (conflict != null)
            {
                result.NetName = conflict.CurrentValue;
                result.OldNetName = conflict.OldValue;
            }
            else
            {
                result.NetName = DescriptionHelper.GetExternalNetDescription(pin);
            }

            return result;
        }

        /// <summary>
        /// Links a pin net-name conflict to the address model of the wrapper where it was found;
        /// AddressModel is set after construction.
        /// </summary>
        private class ConnectionConflictSource
        {
            public ConnectionConflictSource(ConflictPinNetName conflict)
            {
                Conflict = conflict;
            }

            public ConnectionAddressModel AddressModel { get; set; }

            public ConflictPinNetName Conflict { get; }
        }
    }
}

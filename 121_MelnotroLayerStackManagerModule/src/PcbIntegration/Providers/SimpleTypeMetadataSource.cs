/*
 * Answers whether a layer type id is known by checking membership in a fixed list of type ids. The
 * list is filled once in the constructor from the base, standard and PE layer schema type
 * constants, and nothing adds to it afterwards. IsTypeMetadataExist therefore gives the same
 * answer for a given id over the object's lifetime, and any id outside the listed constants gets
 * false.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Presentation.Numeric;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Providers
{
    public class SimpleTypeMetadataSource : ITypeMetadataSource
    {
        /// <summary>
        /// The list is searched linearly, which stays cheap at this size of 22 ids.
        /// </summary>
        private readonly List<Guid> registeredTypes = new List<Guid>();

        public SimpleTypeMetadataSource()
        {
            RegisterMetadata();
        }

        /// <summary>
        /// Base types such as the abstract, unknown and physical layer types are listed alongside
        /// the concrete ones, so they pass the check too.
        /// </summary>
        private void RegisterMetadata()
        {
            registeredTypes.Add(BaseLayerSchemaTypes.AbstractLayerTypeId);
            registeredTypes.Add(BaseLayerSchemaTypes.UnknownLayerTypeId);
            registeredTypes.Add(BaseLayerSchemaTypes.PhysicalLayerTypeId);
            registeredTypes.Add(BaseLayerSchemaTypes.DielectricLayerTypeId);
            registeredTypes.Add(BaseLayerSchemaTypes.OverlayLayerTypeId);
            registeredTypes.Add(BaseLayerSchemaTypes.SolderMaskLayerTypeId);
            registeredTypes.Add(BaseLayerSchemaTypes.BikiniCoverlayLayerTypeId);
            registeredTypes.Add(BaseLayerSchemaTypes.PasteMaskTypeId);
            registeredTypes.Add(BaseLayerSchemaTypes.MechanicalTypeId);
            registeredTypes.Add(StandardLayerSchemaTypes.FoilLayerTypeId);
            registeredTypes.Add(StandardLayerSchemaTypes.PlaneLayerTypeId);
            registeredTypes.Add(StandardLayerSchemaTypes.SignalLayerTypeId);
            registeredTypes.Add(StandardLayerSchemaTypes.CopperPlatingLayerTypeId);
            registeredTypes.Add(StandardLayerSchemaTypes.IsolationLayerTypeId);
            registeredTypes.Add(StandardLayerSchemaTypes.CoreLayerTypeId);
            registeredTypes.Add(StandardLayerSchemaTypes.PrepregLayerTypeId);
            registeredTypes.Add(PELayerSchemaTypes.PELayerTypeId);
            registeredTypes.Add(PELayerSchemaTypes.PEConductiveLayerTypeId);
            registeredTypes.Add(PELayerSchemaTypes.PENonConductiveLayerTypeId);
            registeredTypes.Add(PELayerSchemaTypes.PEIsolationLayerTypeId);
            registeredTypes.Add(PELayerSchemaTypes.PECoreLayerTypeId);
            registeredTypes.Add(PELayerSchemaTypes.PEPrepregLayerTypeId);
        }

        /// <summary>
        /// Guid equality compares values, so an id built separately with the same value still
        /// matches.
        /// </summary>
        public bool IsTypeMetadataExist(Guid typeId)
        {
            return registeredTypes.Contains(typeId);
        }
    }
}

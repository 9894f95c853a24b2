using System;
using System.Linq;
using System.Collections.Generic;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.PEStackup.Services
{
    internal class PEStackupImporter : DefaultStackupImporter
    {
        /// <summary>
        /// Foil, signal and plane all become the PE conductive type; isolation, core and prepreg
        /// map one to one to their PE counterparts.
        /// </summary>
        private static readonly Dictionary<Guid, Guid> layerTypeMap = new Dictionary<Guid, Guid>()
        {
            //Standard
            {StandardLayerSchemaTypes.FoilLayerTypeId, PELayerSchemaTypes.PEConductiveLayerTypeId},
            {StandardLayerSchemaTypes.SignalLayerTypeId, PELayerSchemaTypes.PEConductiveLayerTypeId},
            {StandardLayerSchemaTypes.PlaneLayerTypeId, PELayerSchemaTypes.PEConductiveLayerTypeId},
            {StandardLayerSchemaTypes.IsolationLayerTypeId, PELayerSchemaTypes.PEIsolationLayerTypeId},
            {StandardLayerSchemaTypes.CoreLayerTypeId, PELayerSchemaTypes.PECoreLayerTypeId},
            {StandardLayerSchemaTypes.PrepregLayerTypeId, PELayerSchemaTypes.PEPrepregLayerTypeId},
        };

        #region Constructors

        public PEStackupImporter(IStackupDocumentInternal document) : base(document)
        {
        }

        #endregion

        #region Protected Members

        protected override void ImportStackup(StackupDataModel stackupDataModel)
        {
            base.ImportStackup(stackupDataModel);
            // Applied after the base import, so the stackup ends up flex whatever type the base
            // import set.
            stackupDataModel.SetStackupType(StackupType.Flex);
        }

        /// <summary>
        /// Returns null for any type missing from the map, for example a solder mask layer, which
        /// reports that there is no substitute.
        /// </summary>
        protected override Guid? SubstituteLayerType(ILayer layer, ILayerStack stack)
        {
            Guid mappedId;
            if (layerTypeMap.TryGetValue(layer.TypeId, out mappedId))
            {
                return mappedId;
            }

            return null;
        }
        protected override void ImportLayers(StackupDataModel stackupDataModel)
        {
            base.ImportLayers(stackupDataModel);
            // Renaming follows the base layer import, so the names are computed from the layers
            // just imported.
            ConvertLayerNames(stackupDataModel);
        }
        private void ConvertLayerNames(StackupDataModel stackupDataModel)
        {
            using (var updateScope = stackupDataModel.NewUpdateLayerScope())
            {
                // Any link in this chain may be null; without an integration editor, no dependency
                // check is made and every PE layer is eligible for renaming.
                IStackupIntegrationEditor integrationEditor = stackupDataModel.DocumentServices?.IntegrationServicesProvider?.IntegrationEditor;
                integrationEditor?.BeginLayerCheck(Document);
                try
                {
                    foreach (var stack in stackupDataModel.Stackup.Stacks)
                    {
                        foreach (var layer in stack.Layers.Where(l => l.IsPELayer()))
                        {
                            // Layers that the integration editor reports as having dependencies
                            // keep their imported names.
                            if (integrationEditor == null || !integrationEditor.LayerHaveDependencies(layer.LayerId, Document))
                            {
                                // A null document on the data model counts as read-only, so
                                // nothing is renamed then; renaming is also skipped while the
                                // document is loading new data.
                                if (!(stackupDataModel.Document?.IsReadOnly ?? true) && !Document.IsLoadingNewDocumentData)
                                {
                                    // positionBase is true, which in PEStackupInfoService makes a
                                    // PE layer with number 2 come out as "Layer 2", unless an
                                    // earlier rule such as overlay or solder mask matches first.
                                    string newLayerName = Document.StackupInfoService.GetLayerAutoName(layer.LayerId, null, true);
                                    stackupDataModel.UpdateLayerName(updateScope, layer.LayerId, newLayerName);
                                }
                            }
                        }
                    }
                }
                finally
                {
	                // Placed in finally so the layer check is always ended, even when renaming
	                // throws.
	                integrationEditor?.EndLayerCheck(Document);
                }
            }
        }

        #endregion
    }
}

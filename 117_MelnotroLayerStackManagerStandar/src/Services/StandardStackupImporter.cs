/*
 * Imports a stackup into a standard document and turns it into a PCB stackup. The target
 * document's stackup type is captured when the importer is built, and it later decides whether
 * imported layers need a copper weight computed from their thickness. During import, layer types
 * from the PE schema are replaced by their standard counterparts. Once all layers are in, the top
 * and bottom electric layers get automatic names unless one of several checks skips them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.DocumentServices;
using Melnotro.LayerStackManager.Implementation.Editors;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.StandardStackup.Services
{
    internal class StandardStackupImporter : DefaultStackupImporter
    {
        #region Constructor

        public StandardStackupImporter(IStackupDocumentInternal document) :
            base(document)
        {
            // This is read once, so it reflects the document's stackup type when the importer was
            // created, not the PCB type that ImportStackup later sets.
            sourceStackupType = ((IStackupDocument)document).Stackup.Type;
        }

        #endregion

        #region Base methods

        protected override void ImportStackup(StackupDataModel stackupDataModel)
        {
            base.ImportStackup(stackupDataModel);
            // This is set after the base import, so the result is PCB whatever type the base step
            // assigned.
            stackupDataModel.SetStackupType(Melnotro.LayerStackManager.StackupType.PCB);
        }

        protected override Guid? SubstituteLayerType(ILayer layer, ILayerStack stack)
        {
            // Only the six PE types in layerTypeMap are substituted; for any other type null is
            // returned.
            if (layerTypeMap.TryGetValue(layer.TypeId, out Guid typeId))
            {
                return typeId;
            }

            return null;
        }

        protected override bool ImportLayer(StackupDataModel stackupDataModel, ILayer layer, ILayerStack stack)
        {
            bool importResult = base.ImportLayer(stackupDataModel, layer, stack);
            if (importResult)
            {
                // Weight is written only when the base import accepted the layer and the captured
                // stackup type is IC; the source layer's thickness goes through ThicknessToWeight.
                if (sourceStackupType == StackupType.IC)
                {
                    // import IC -> PCB we need to convert thickness to weight
                    using (StackupDataModel.UpdateLayerScope scope = stackupDataModel.NewUpdateLayerScope())
                    {
                        stackupDataModel.UpdateLayerProperty(scope, layer.LayerId, "Weight", CopperWeightToThicknessConverter.ThicknessToWeight(layer.Thickness), true);
                    }
                }
            }

            return importResult;
        }

        protected override void ImportLayers(StackupDataModel stackupDataModel)
        {
            base.ImportLayers(stackupDataModel);
            // Names are converted only after all layers exist, because the top and bottom electric
            // layers can only be found in the completed default stack.
            ConvertLayerNames(stackupDataModel);
        }

        #endregion

        #region Private methods

        private void ConvertLayerNames(StackupDataModel stackupDataModel)
        {
            using (StackupDataModel.UpdateLayerScope updateNameScope = stackupDataModel.NewUpdateLayerScope())
            {
                var integrationProvider = stackupDataModel.DocumentServices?.IntegrationServicesProvider;
                var integrationEditor = integrationProvider?.IntegrationEditor;
                var stackInfo = stackupDataModel.Stackup.DefaultStack.LayerStackInfo;

                // PE layers are never renamed, and each check below skips the layer as soon as it
                // fails. The read-only test uses the data model's document, while the loading test
                // uses this importer's Document.
                foreach (ILayer layer in stackupDataModel.Stackup.DefaultStack.Layers.Where(l => !l.IsPELayer()))
                {
                    // only the top and bottom electric layers are renamed
                    if (stackInfo.TopElectricLayer != layer && stackInfo.BotElectricLayer != layer)
                    {
                        continue;
                    }

                    // do not update layer names if there are dependencies
                    if (integrationEditor != null && integrationEditor.LayerHaveDependencies(layer.LayerId, Document))
                    {
                        continue;
                    }

                    if (!(stackupDataModel.Document is IStackupDocument doc) || doc.IsReadOnly || Document.IsLoadingNewDocumentData)
                    {
                        continue;
                    }

                    // The auto name comes from the info service of this importer's Document, and
                    // the update goes through the single scope opened above for every rename.
                    string newName = ((IStackupDocument)Document).StackupInfoService.GetLayerAutoName(layer.LayerId, null, true);
                    stackupDataModel.UpdateLayerName(updateNameScope, layer.LayerId, newName);
                }
            }
        }

        #endregion

        #region Private fields

        private readonly StackupType sourceStackupType;

        #endregion

        #region Static fields

        /// <summary>
        /// Maps PE layer types to standard ones: the plain PE type becomes a plane, the conductive
        /// and non-conductive PE types both become signal layers, and isolation, core and prepreg
        /// map to their standard equivalents.
        /// </summary>
        private static readonly Dictionary<Guid, Guid> layerTypeMap =
            new Dictionary<Guid, Guid>
            {
                { PELayerSchemaTypes.PELayerTypeId, StandardLayerSchemaTypes.PlaneLayerTypeId },
                { PELayerSchemaTypes.PEConductiveLayerTypeId, StandardLayerSchemaTypes.SignalLayerTypeId },
                { PELayerSchemaTypes.PENonConductiveLayerTypeId, StandardLayerSchemaTypes.SignalLayerTypeId },
                { PELayerSchemaTypes.PEIsolationLayerTypeId, StandardLayerSchemaTypes.IsolationLayerTypeId },
                { PELayerSchemaTypes.PECoreLayerTypeId, StandardLayerSchemaTypes.CoreLayerTypeId},
                { PELayerSchemaTypes.PEPrepregLayerTypeId, StandardLayerSchemaTypes.PrepregLayerTypeId}
            };

        #endregion
    }
}

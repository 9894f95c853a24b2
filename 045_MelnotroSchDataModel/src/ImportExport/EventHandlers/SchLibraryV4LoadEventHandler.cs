/*
 * Handles data-model events raised while a version 4 schematic library loads. HandleEvent sends
 * each supported event code to its own handler after casting the event with as, so every handler
 * has to accept null. A null event or an unknown code returns false. The handlers fix up
 * components after import, offset parameters of every component in an imported library, add
 * simulation implementations, and shift aligned objects by their owner's visible bounds.
 */
namespace Melnotro.Sch.DataModel.ImportExport.EventHandlers
{
    internal class SchLibraryV4LoadEventHandler : SchDataModelEventHandlerBase
    {
        public SchLibraryV4LoadEventHandler(bool provideStatus)
            : base(provideStatus)
        { }

        public override bool HandleEvent(int argCode, RT_SchDataModel.ISchDataEvent argEvent)
        {
            if (argEvent == null) return false;

            switch (argCode)
            {
                case RT_SchDataModel.SchDataEvent.EVT_E_DataObjectAfterImport:
                    return HandleDataObjectAfterImportEvent(argEvent as RT_SchDataModel.ISchDataDataObjectImportExportEvent);

                case RT_SchDataModel.SchDataEvent.EVT_E_DataObjectCreating:
                    return HandleDataObjectCreatingEvent(argEvent as RT_SchDataModel.ISchDataDataObjectCreatingEvent);

                case RT_SchDataModel.SchDataEvent.EVT_E_DataObjectDestroying:
                    return HandleDataObjectDestroyingEvent(argEvent as RT_SchDataModel.ISchDataDataObjectDestroyingEvent);

                case RT_SchDataModel.SchDataEvent.EVT_E_AddComponentSimImplementation:
                    return HandleAddComponentSimImplementationEvent(argEvent as RT_SchDataModel.ISchDataAddComponentSimImplementationEvent);

                case RT_SchDataModel.SchDataEvent.EVT_E_DataObjectAlign:
                    return HandleDataObjectAlignEvent(argEvent as RT_SchDataModel.ISchDataDataObjectAlignEvent);

                default:
                    return false;
            }
        }

        private bool HandleDataObjectAfterImportEvent(RT_SchDataModel.ISchDataDataObjectImportExportEvent importExportEvent)
        {
            // Continues only when the imported data object's owner is a SchContainedObject; any
            // other owner, or a missing data object, returns false.
            if (importExportEvent?.GetDataObject()?.GetOwner() is EngineObjects.SchContainedObject schContainedObject)
            {
                var objectID = importExportEvent.GetDataObject().GetObjectID();

                //If we are processing Component after load i.e. while the SchComponent is in consistent state
                if (objectID == Rt_Schematic.TObjectId.RT_OBJECT_ID_COMPONENT)
                {
                    if (schContainedObject is SCHInterfaces.ISchComponent schComponent)
                    {
                        HandleComponentDataObjectAfterImportEvent(schComponent);

                        //IntLib data often comes from version 4, so set DisplayMode to DisplayMode_Normal, rather than rely on mixture of parameters.
                        schComponent.SetState_DisplayMode(Rt_Schematic.TDisplayMode.DISPLAY_MODE_NORMAL);

                        // Called after the display mode has been set, so the size is recalculated
                        // for the normal display mode.
                        schComponent.SetState_xSizeySize();

                        return true;
                    }
                }
                else if (objectID == Rt_Schematic.TObjectId.RT_OBJECT_ID_LIBRARY)
                {
                    if (schContainedObject is EngineObjects.SchLib schLibObject)
                    {
                        //If we are processing SchLib - offset the parameters of all the components inside
                        Rt_Schematic.TObjectSet componentSet = new Rt_Schematic.TObjectSet(Rt_Schematic.TObjectId.RT_OBJECT_ID_COMPONENT);

                        // Walks the library's data objects; the component filter added below
                        // limits the walk to component objects.
                        var libraryIterator = new Iterator.SchDataLibraryIterator(schLibObject.GetDataObject() as RT_SchDataModel.ISchDataLibrary);

                        // Ignore component parameters as there may be user-defined parameters in this component.
                        // If we don't do this, the user-defined parameters may have wrong orientation information.
                        libraryIterator.AddObjectIdFilter(componentSet);
                        foreach (RT_SchDataModel.ISchDataObject schDataObject in libraryIterator)
                        {
                            // Data objects whose owner is not an ISchComponent are skipped.
                            if (schDataObject.GetOwner() is SCHInterfaces.ISchComponent schComponent)
                            {
                                schComponent.OffsetParameters_Default();
                            }
                        }

                        // Returns true even when the library holds no components.
                        return true;
                    }
                }
            }
            return false;
        }

        private bool HandleAddComponentSimImplementationEvent(RT_SchDataModel.ISchDataAddComponentSimImplementationEvent simImplEvent)
        {
            // Returns true once the owner is a component, whatever the utility call does;
            // otherwise it returns false.
            if (simImplEvent?.GetComponent()?.GetOwner() is SCHInterfaces.ISchComponent schComponent)
            {
                //Perform the action and give it the result of the action as the result of the event
                SchDataImporterExporterUtils.AddComponentSimulationImplementation(
                    schComponent,
                    simImplEvent.GetSimulationType(),
                    simImplEvent.GetSimulationModel(),
                    simImplEvent.GetSimulationFile(),
                    simImplEvent.GetSimulationPins(),
                    simImplEvent.GetSimulationNetlist(),
                    simImplEvent.GetSimulationDefaults());

                return true;
            }
            return false;
        }

        private bool HandleDataObjectAlignEvent(RT_SchDataModel.ISchDataDataObjectAlignEvent alignEvent)
        {
            if (alignEvent != null && 
                alignEvent.GetDataObject()?.GetOwner() is SCHInterfaces.IGraphicalObject dataObject &&
                alignEvent.GetDataObjectOwner()?.GetOwner() is  SCHInterfaces.IGraphicalObject dataObjectOwner)
            {
                // Computes the bounding rectangle of all visible children of the owner.
                var boundingRectangle = new EngineObjects.Utils.BoundingRectangle.BrAllVisibleChildren(dataObjectOwner).Calculate();

                // MoveByXY shifts the object by an offset, so it is moved by the owner bounds'
                // Left and Top and is not placed at them.
                dataObject.MoveByXY(boundingRectangle.Left, boundingRectangle.Top);
                return true;
            }

            return false;
        }
    }
}

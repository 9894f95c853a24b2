/*
 * Collects hot spot locations and lines for a graphical object into a HotSpotArray. Each public
 * method first skips null objects and those whose EnableAddToHotSpots is off. It then walks the
 * children of the object's data container down to RootUnderPort, passing each child to the
 * matching HotSpotArray method, and finally adds points for the object itself according to its
 * type. The NoBusObject, OnlyBusObject and OnlyHarnessObject variants sort pins and entries by
 * their bus and harness flags and reuse AddObjectHotSpotsToArray for the object itself.
 * AddObjectHotSpotsToArray_OnlySelf computes the outer end of a pin.
 */
using Melnotro.Sch.DataModel.Iterator.Filters;
using Rt_Schematic;
using SCHInterfaces;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Documents;
using rt_basic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot
{
    public static class HotSpotsFinder
    {
        public static void AddObjectHotSpotsToArray(IGraphicalObject graphicalObject, HotSpotArray hotSpotArray)
        {
            if (graphicalObject == null)
                return;
            if (!graphicalObject.GetState_EnableAddToHotSpots())
                return;
            int objNum = 0;

            // For a component only its pins are walked; for any other object, all of its spatial
            // children are walked.
            TObjectSet filterOid = (graphicalObject is SchComponent) ? new TObjectSet(TObjectId.eSchPin) : SchDataConsts.SpatialObjectSet;

            SchIterator iterator = new SchIterator((ISchDataObject)graphicalObject.GetSchDataContainer(), TLookupDepth.RootUnderPort, filterOid);
            // Children marked not accessible are skipped, and only primitives of the current part
            // are kept.
            iterator.AddFilter(new SchDataIteratorFilterOrdinal(TObjectAttribute.eIsNotAccessible, SchDataIteratorFilterAbstract.BoolToInt(false)));
            iterator.AddFilter_CurrentPartPrimitives();

            // add all primitives (annotations,graphics,whatever)
            foreach (IGraphicalObject graphicalObjectA in iterator.GetObjects<IGraphicalObject>())
            {
                hotSpotArray.AddObjectHotSpots(graphicalObjectA);
                // objNum counts the children added, so that a component with none still gets its
                // own location further down.
                objNum++;
            }

            IGraphicalObject grapObj;
            // The type tests below return at the first match, so their order decides how an object
            // that implements several of these interfaces is treated.
            if ((grapObj = graphicalObject) != null)
            {
                IJunction junction;

                if ((junction = (grapObj as IJunction)) != null)
                {
                    // Only a locked junction contributes its location.
                    if (junction.GetState_Locked())
                        hotSpotArray.AddLocation(graphicalObject.GetState_Location(), graphicalObject);
                    return;
                }

                IComplexText complexText;
                if ((complexText = (grapObj as IComplexText)) != null)
                {
                    // A complex text adds its location only when autopositioning is off.
                    if (!complexText.GetState_Autoposition())
                        hotSpotArray.AddLocation(graphicalObject.GetState_Location(), graphicalObject);
                    return;
                }

                if (grapObj is ISchNetLabel || grapObj is ISchPowerObject || grapObj is INoERC ||
                    grapObj is IParameterSet || grapObj is IBasicEntry)
                {
                    hotSpotArray.AddLocation(graphicalObject.GetState_Location(), graphicalObject);
                    return;
                }

                IBusEntry busEntry;
                if ((busEntry = (grapObj as IBusEntry)) != null)
                {
                    hotSpotArray.AddLocation(busEntry.GetState_Location(), busEntry);
                    // A bus entry contributes both ends: its location and its corner.
                    hotSpotArray.AddLocation(busEntry.GetState_Corner(), busEntry);
                    return;
                }

                if (grapObj is ISchPin)
                {
                    // A pin contributes its outer end, not its location.
                    AddObjectHotSpotsToArray_OnlySelf(graphicalObject, hotSpotArray);
                    return;
                }

                ISchPort port;
                if ((port = (grapObj as ISchPort)) != null)
                {
                    // A port gives two points: its location, and a point offset by its width,
                    // along Y when vertical and along X otherwise. A horizontal port at (100,50)
                    // with width 30 adds (100,50) and (130,50).
                    TLocation displayLocation = port.GetState_Location();
                    hotSpotArray.AddLocation(graphicalObject.GetState_Location(), graphicalObject);
                    if (port.IsVertical())
                        displayLocation.Y += port.GetState_Width();
                    else
                        displayLocation.X += port.GetState_Width();
                    hotSpotArray.AddLocation(displayLocation, graphicalObject);
                    return;
                }

                IWire wire;
                if ((wire = (grapObj as IWire)) != null)
                {
                    bool altKeyDown = RtUtilEx.AltKeyDown();
                    // The extra vertex is exposed only when the wire belongs to a document, is not
                    // inside a container, has its end point being edited, has more than one
                    // vertex, and Alt is not held.
                    bool extendVertices = (wire.GetOwnerDocumentExt() != null) && (!wire.GetState_IsInContainer()) &&
                                 (wire.GetState_EditingEndPoint()) && (wire.GetState_VerticesCount() > 1) &&
                                 !altKeyDown;
                    if (extendVertices)
                        wire.SetState_VerticesCount(wire.GetState_VerticesCount() + 1);
                    int verticesCount = wire.GetState_VerticesCount();
                    for (int vertexIndex = 1; vertexIndex <= verticesCount; vertexIndex++)
                        hotSpotArray.AddLocation(wire.GetState_Vertex(vertexIndex), wire);
                    // Each pair of consecutive vertices adds a line unless the two ends coincide,
                    // so 4 vertices give at most 3 lines.
                    for (int segmentIndex = 1; segmentIndex < verticesCount; segmentIndex++)
                    {
                        TLocation vertexA = wire.GetState_Vertex(segmentIndex);
                        TLocation vertexB = wire.GetState_Vertex(segmentIndex + 1);
                        if (!GeometryUtils.LocationsEqual(vertexA, vertexB))
                            hotSpotArray.AddLine(vertexA, vertexB, wire);
                    }
                    if (extendVertices)
                        wire.SetState_VerticesCount(wire.GetState_VerticesCount() - 1);
                    return;
                }

                ISchHarnessConnector connector;
                if ((connector = (grapObj as ISchHarnessConnector)) != null)
                {
                    // A harness connector adds only its master entry location, through
                    // AddSingleLocation, which takes no owner object.
                    hotSpotArray.AddSingleLocation(connector.GetState_MasterEntryLocation());
                    return;
                }

                ISchComponent obj;
                if ((obj = (grapObj as ISchComponent)) != null)
                {
                    // A component adds its own location only when the pin walk above added
                    // nothing.
                    if (objNum == 0)
                        hotSpotArray.AddLocation(obj.GetState_Location(), obj);
                }
            }
        }

        public static void AddObjectHotSpotsToArray_OnlyElectrical(IGraphicalObject graphicalObject, HotSpotArray hotSpotArray)
        {
            if (graphicalObject == null)
                return;
            if (!graphicalObject.GetState_EnableAddToHotSpots())
                return;
            
            // Only components and pins are walked here, and unlike the main method no current-part
            // filter is applied.
            SchIterator iterator = new SchIterator((ISchDataObject)graphicalObject.GetSchDataContainer(), TLookupDepth.RootUnderPort, new TObjectSet(TObjectId.eSchComponent, TObjectId.eSchPin));
            iterator.AddFilter(new SchDataIteratorFilterOrdinal(TObjectAttribute.eIsNotAccessible, SchDataIteratorFilterAbstract.BoolToInt(false)));
            foreach (IGraphicalObject graphicalObjectA in
                iterator.GetObjects<IGraphicalObject>())
                hotSpotArray.AddObjectHotSpots_OnlyElectrical(graphicalObjectA);
            
            // A pin also contributes its outer end.
            if (graphicalObject is ISchPin)
            {
                AddObjectHotSpotsToArray_OnlySelf(graphicalObject, hotSpotArray);
            }
        }

        public static void AddObjectHotSpotsToArray_OnlySelf(IGraphicalObject graphicalObject, HotSpotArray hotSpotArray)
        {
            ISchPin schPin;
            // Only pins are handled, so any other object adds nothing here.
            if ((schPin = graphicalObject as ISchPin) == null)
                return;
            if (!graphicalObject.GetState_EnableAddToHotSpots())
                return;
            TLocation location;
            // The outer end lies one pin length from the location: toward -X for 180, +Y for 90,
            // -Y for 270, and +X for anything else. A pin at (10,20) with length 30 rotated 90
            // ends at (10,50).
            switch (schPin.GetState_Orientation())
            {
                case TRotationBy90.eRotate180:
                    location.X = schPin.GetState_Location().X - schPin.GetState_PinLength();
                    location.Y = schPin.GetState_Location().Y;
                    break;
                case TRotationBy90.eRotate90:
                    location.X = schPin.GetState_Location().X;
                    location.Y = schPin.GetState_Location().Y + schPin.GetState_PinLength();
                    break;
                case TRotationBy90.eRotate270:
                    location.X = schPin.GetState_Location().X;
                    location.Y = schPin.GetState_Location().Y - schPin.GetState_PinLength();
                    break;
                default:
                    location.X = schPin.GetState_Location().X + schPin.GetState_PinLength();
                    location.Y = schPin.GetState_Location().Y;
                    break;
            }

            hotSpotArray.AddLocation(location, schPin);
        }

        public static void AddObjectHotSpotsToArray_NoBusObject(IGraphicalObject graphicalObject,
            HotSpotArray hotSpotArray)
        {
            if (graphicalObject == null)
                return;
            if (!graphicalObject.GetState_EnableAddToHotSpots())
                return;

            SchIterator iterator = new SchIterator((ISchDataObject)graphicalObject.GetSchDataContainer(),
                TLookupDepth.RootUnderPort,
                SchDataConsts.SpatialObjectSet);
            iterator.AddFilter_CurrentPartPrimitives();
            
            foreach (IGraphicalObject graphicalObjectA
                in iterator.GetObjects<IGraphicalObject>())
                hotSpotArray.AddObjectHotSpots_NoBusObject(graphicalObjectA);

            IGraphicalObject grapObjet;
            if ((grapObjet = graphicalObject) != null)
            {
                ISchPin schPin;
                if ((schPin = grapObjet as ISchPin) != null)
                {
                    // Bus pins are left out, and non-bus pins go through the full
                    // AddObjectHotSpotsToArray.
                    if (schPin.IsBusPin())
                        return;
                    AddObjectHotSpotsToArray(graphicalObject, hotSpotArray);
                    return;
                }
                IBasicEntry basicEntry;
                if ((basicEntry = grapObjet as IBasicEntry) != null)
                {
                    // An entry counts only when it is neither a bus sheet entry nor a harness
                    // object.
                    if (!basicEntry.IsBusSheetEntry() && !basicEntry.GetState_IsHarnessObject())
                        AddObjectHotSpotsToArray(graphicalObject, hotSpotArray);
                }
            }
        }

        public static void AddObjectHotSpotsToArray_OnlyBusObject(IGraphicalObject graphicalObject,
            HotSpotArray hotSpotArray)
        {
            if (graphicalObject == null)
                return;
            if (!graphicalObject.GetState_EnableAddToHotSpots())
                return;

            SchIterator iterator = new SchIterator((ISchDataObject)graphicalObject.GetSchDataContainer(),
                TLookupDepth.RootUnderPort,
                SchDataConsts.SpatialObjectSet);
            iterator.AddFilter_CurrentPartPrimitives();

            foreach (IGraphicalObject graphicalObjectA
                in iterator.GetObjects<IGraphicalObject>())
                hotSpotArray.AddObjectHotSpots_OnlyBusObject(graphicalObjectA);

            IGraphicalObject grapObjet;
            if ((grapObjet = graphicalObject) != null)
            {
                ISchPin schPin;
                if ((schPin = grapObjet as ISchPin) != null)
                {
                    // This mirrors the NoBusObject variant: here only bus pins pass.
                    if (!schPin.IsBusPin())
                        return;
                    AddObjectHotSpotsToArray(graphicalObject, hotSpotArray);
                    return;
                }
                IBasicEntry basicEntry;
                if ((basicEntry = grapObjet as IBasicEntry) != null)
                {
                    // Only bus sheet entries that are not harness objects are added.
                    if (basicEntry.IsBusSheetEntry() && !basicEntry.GetState_IsHarnessObject())
                        AddObjectHotSpotsToArray(graphicalObject, hotSpotArray);
                }
            }
        }

        public static void AddObjectHotSpotsToArray_OnlyHarnessObject(IGraphicalObject graphicalObject,
            HotSpotArray hotSpotArray)
        {
            if (graphicalObject == null)
                return;
            if (!graphicalObject.GetState_EnableAddToHotSpots())
                return;

            SchIterator iterator = new SchIterator((ISchDataObject)graphicalObject.GetSchDataContainer(),
                TLookupDepth.RootUnderPort,
                SchDataConsts.SpatialObjectSet);
            iterator.AddFilter_CurrentPartPrimitives();

            foreach (IGraphicalObject graphicalObjectA
                in iterator.GetObjects<IGraphicalObject>())
                hotSpotArray.AddObjectHotSpots_OnlyHarnessObject(graphicalObjectA);

            IGraphicalObject grapObjet;
            if ((grapObjet = graphicalObject) != null)
            {
                IBasicEntry basicEntry;
                ISchHarnessConnector connector;
                if ((basicEntry = grapObjet as IBasicEntry) != null)
                {
                    // Only non-bus harness entries add hot spots, and every entry returns here, so
                    // the connector test is never reached for entries.
                    if (!basicEntry.IsBusSheetEntry() && basicEntry.GetState_IsHarnessObject())
                        AddObjectHotSpotsToArray(graphicalObject, hotSpotArray);
                    return;
                }

                if ((connector = grapObjet as ISchHarnessConnector) != null)
                {
                    // A harness connector again contributes just its master entry location, with
                    // no owner.
                    hotSpotArray.AddSingleLocation(connector.GetState_MasterEntryLocation());
                }
            }
        }
    }
}

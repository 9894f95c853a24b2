/*
 * Drags one vertex of a polygon, numbered from 1. Dragging vertex 1 of a polygon that is not being
 * placed reverses the vertex order so that the dragged point becomes the last, and ApplyToObject
 * reverses it back. When the index equals the vertex count, an extra vertex past the count follows
 * the cursor as a rubber band, and the insert-vertex handler can commit it. Each mouse move snaps
 * through GetState_ClosestGridPoint, moves the vertex through TransformObject and refreshes the
 * highlighted spots; the index is saved in the JSON state under Index.
 */
using Melnotro.Sch.Base.Ddt.Json;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.PluginCore;
using Newtonsoft.Json.Linq;
using NLog;
using rt_basic;
using Rt_Schematic;
using System;
using SCH.Base;
using SCH.PCB;
using SCH.Plugin.ExtraApi;
using SCH.Private;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
    public class GraphicallyEditPolygonPointCmd : GraphicallyEditObjectNotifyViewsCmd
    {
        const string MessageEditWire = "Hit Spacebar to change mode";
        private const string IndexParam = "Index";

        /// <summary>
        /// One-based index of the dragged vertex; -1 until SetStateFromObject when the command is
        /// built without an object.
        /// </summary>
        int pointIndex;
        /// <summary>
        /// True while the vertex order is reversed for this command, from SetupHasReversed until
        /// ApplyToObject.
        /// </summary>
        bool hasReversed;
        public int PointIndex => pointIndex;

        public GraphicallyEditPolygonPointCmd(ISCH_GraphicalViewInterface schView, IGraphicalObject handleToObject, int index) : base(schView, handleToObject)
        {
            pointIndex = index;
        }

        public GraphicallyEditPolygonPointCmd(ISCH_GraphicalViewInterface schView) : base(schView)
        {
            pointIndex = -1;
        }

        protected override void AddCreationParams(JObject dataObject)
        {
            base.AddCreationParams(dataObject);
            dataObject.Add(IndexParam, pointIndex);
        }

        public override bool SetStateFromObject(JObject dataObject)
        {
            if (!base.SetStateFromObject(dataObject))
            {
                return false;
            }

            pointIndex = dataObject[IndexParam].ToObject<int>();
            return true;
        }

        /// <summary>
        /// SetupHasReversed must run before base.Init, because base.Init snaps the start point
        /// through TransformObject and GetHotSpotsOfInterest, which both read pointIndex. For
        /// example, with 4 vertices, index 1 becomes index 4 after the reversal, so the append path
        /// below applies.
        /// </summary>
        public override void Init()
        {
            if (ObjectHandle is IPolygon polygon)
            {
                SetupHasReversed(polygon);
                base.Init();

                if (pointIndex == polygon.GetState_VerticesCount()
                    && IsHandleInsertVertex())
                {
                    AddHandler("@PLSCH:InteractiveInsertVertex", Handle_InsertVertex);
                }
                // Seeds the extra vertex past the count with the last vertex, so the rubber band
                // starts at zero length.
                if (polygon.GetState_VerticesCount() == pointIndex)
                {
                    polygon.SetState_Vertex(pointIndex + 1, polygon.GetState_Vertex(pointIndex));
                    DXP.Utils.StatusBarSetState(2, MessageEditWire);
                }
            }

            OnMouseMove(LastCursorLocation);
        }

        protected virtual bool IsHandleInsertVertex() => true;
        
        /// <summary>
        /// Reverses only for vertex 1 of a polygon with more than one vertex that is not being
        /// placed, then points the index at the new last vertex.
        /// </summary>
        protected virtual void SetupHasReversed(IPolygon polygon)
        {
            hasReversed = pointIndex == 1 && polygon.GetState_VerticesCount() > 1 && !ObjectIsBeingPlaced();
            if (hasReversed)
            {
                polygon.ReverseVertices();
                pointIndex = polygon.GetState_VerticesCount();
            }
        }

        /// <summary>
        /// Acts only in append mode: inserts a vertex at the current index, advances the index to
        /// it and sets it to the snapped cursor. It then seeds the extra vertex past it, so the
        /// next segment starts there.
        /// </summary>
        protected virtual void Handle_InsertVertex()
        {
            if (ObjectHandle is IPolygon polygon)
            {
                if (polygon.GetState_VerticesCount() == pointIndex)
                {
                    polygon.InsertVertex(pointIndex);
                    ++pointIndex;
                    TLocation location = GetState_ClosestGridPoint(LastCursorLocation);
                    polygon.SetState_Vertex(pointIndex, location);
                    polygon.SetState_Vertex(pointIndex + 1, polygon.GetState_Vertex(pointIndex));
                }

                SchDocument?.SetState_HighlightedSpotsArrays(ObjectHandle);
            }
        }

        protected override void Handle_EditWithDialog()
        {
            if (ObjectHandle is IPolygon polygon)
            {
                // The dialog sees the vertices in their stored order; they are reversed again
                // afterwards.
                if (hasReversed)
                {
                    polygon.ReverseVertices();
                }

                bool result = false;
                // finally block instead of catch block
                // we prefer to not catch exceptions here
                // but we still have to reverse back vertices
                try
                {
                    result = polygon.Import_FromUser_VertexReadOnly();
                }
                finally
                {
                    if (hasReversed)
                    {
                        polygon.ReverseVertices();
                    }
                }

                if (result)
                {
                    UpdateCursorFromObject();
                }

                OnMouseMove(LastCursorLocation);
            }
            else
            {
                base.Handle_EditWithDialog();
            }
        }

        /// <summary>
        /// Requires more than two vertices. RemoveVertex updates pointIndex by reference, the
        /// vertex it then names is snapped and becomes the drag position, and a polygon still being
        /// placed is applied at once.
        /// </summary>
        protected virtual void Handle_RemoveVertex()
        {
            if (ObjectHandle is IPolygon polygon)
            {
                if (polygon.GetState_VerticesCount() > 2)
                {
                    var wirerManager = IoCProvider.Resolve<IWirerManager>();
                    wirerManager.AutoToggleToNextMode();
                    polygon.RemoveVertex(ref pointIndex);
                    var location = GetState_ClosestGridPoint(polygon.GetState_Vertex(pointIndex));
                    TransformObject(location);

                    if (ObjectIsBeingPlaced())
                    {
                        ApplyToObject();
                    }

                    SchDocument?.SetState_HighlightedSpotsArrays(ObjectHandle);
                }
                SchDocument?.SetState_HighlightedSpotsArrays(ObjectHandle);
            }
        }

        public override void OnMouseMove(TLocation argPoint)
        {
            // Snaps before the base handler, which writes dX/dY from the gridded cursor; the
            // snapped point then moves the vertex.
            TLocation cursor = GetState_ClosestGridPoint(argPoint);
            base.OnMouseMove(argPoint);

            TransformObject(cursor);
            SchDocument?.SetState_HighlightedSpotsArrays(ObjectHandle);
        }

        /// <summary>
        /// For index 1, or outside append mode, only the dragged vertex moves. In append mode the
        /// extra vertex is set to the cursor, and the dragged vertex takes the cursor, or the extra
        /// vertex when the cursor lands on the previous vertex. LastLocation is updated either way,
        /// which is why GetState_ClosestGridPoint saves it first.
        /// </summary>
        protected override void TransformObject(TLocation location)
        {
            if (ObjectHandle is IPolygon polygon)
            {
                if (pointIndex == 1 || polygon.GetState_VerticesCount() != pointIndex)
                {
                    polygon.SetState_Vertex(pointIndex, location);
                }
                else
                {
                    polygon.SetState_Vertex(pointIndex + 1, location);

                    TLocation point1 = polygon.GetState_Vertex(pointIndex - 1);
                    TLocation point2 = location;
                    TLocation point3 = polygon.GetState_Vertex(pointIndex + 1);
                    if (point2.X == point1.X && point2.Y == point1.Y)
                    {
                        point2 = point3;
                    }

                    polygon.SetState_Vertex(pointIndex, point2);
                }

                LastLocation = location;
            }
        }

        /// <summary>
        /// RemoveVertex is always registered; the dialog edit is registered only while interactive
        /// processes are not paused.
        /// </summary>
        protected virtual void DoInitHandlers()
        {
            AddHandler("@PLSCH:InteractiveRemoveVertex", Handle_RemoveVertex);
            if (!PauseInteractiveProcesses())
            {
                AddHandler("@PLSCH:InteractiveEditWithDialog", Handle_EditWithDialog);
            }
        }

        /// <summary>
        /// Polygon edits report the index and whether the order was reversed; other objects fall
        /// back to the base notification.
        /// </summary>
        protected override IAssistantNotification CreateAssistantNotification(int code)
        {
            if (SaveObject is IPolygon saveObject)
            {
                if (ObjectHandle is IPolygon handle)
                {
                    int index = pointIndex;
                    return new EditPolygonPointNotification(code, saveObject, handle, index, hasReversed);
                }
            }

            return base.CreateAssistantNotification(code);
        }

        /// <summary>
        /// Snapping uses one hot spot: the extra vertex in append mode, otherwise the dragged
        /// vertex.
        /// </summary>
        protected override void GetHotSpotsOfInterest(IHotSpotArray hotSpotArray)
        {
            if (ObjectHandle is IPolygon polygon)
            {
                hotSpotArray.Reset();

                if (pointIndex != 1 && polygon.GetState_VerticesCount() == pointIndex)
                {
                    hotSpotArray.AddSingleLocation(polygon.GetState_Vertex(pointIndex + 1));
                }
                else
                {
                    hotSpotArray.AddSingleLocation(polygon.GetState_Vertex(pointIndex));
                }
            }
        }

        protected override void DrawInverted()
        {
            if (ObjectHandle is IPolygon polygon)
            {
                // In append mode past vertex 1, the count is raised by one for drawing only, so
                // the rubber band segment to the extra vertex shows; the count is then restored.
                if (pointIndex > 1 && polygon.GetState_VerticesCount() == pointIndex)
                {
                    polygon.SetState_VerticesCount(polygon.GetState_VerticesCount() + 1);
                    SchView.DrawInverted(ObjectHandle);
                    polygon.SetState_VerticesCount(polygon.GetState_VerticesCount() - 1);
                }
                else
                {
                    SchView.DrawInverted(ObjectHandle);
                }
            }
        }

        protected override void ApplyToObject()
        {
            // A polygon still being placed keeps the reversed order; hasReversed is cleared in
            // every case, so later steps do not reverse again.
            if (hasReversed && !ObjectIsBeingPlaced())
            {
                if (ObjectHandle is IPolygon polygon)
                {
                    polygon.ReverseVertices();
                }
            }

            hasReversed = false;
            base.ApplyToObject();
        }

        protected override TLocation GetCursorLocationFromObject()
        {
            if (ObjectHandle is IPolygon pol && pol.GetState_VerticesCount() > 0)
            {
                // The dragged vertex, numbered from 1; the last vertex if the index is not set.
                int count = pol.GetState_VerticesCount();
                return pol.GetState_Vertex(pointIndex >= 1 && pointIndex <= count ? pointIndex : count);
            }

            // Used when the object is not a polygon or has no vertices.
            return base.GetCursorLocationFromObject();
        }

        protected override bool NeedInteractiveUpdate() => true;

        protected override void InitHandlers()
        {
            base.InitHandlers();
            DoInitHandlers();
        }
    }
}

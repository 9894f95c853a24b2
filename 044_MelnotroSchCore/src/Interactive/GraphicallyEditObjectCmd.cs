/*
 * Runs an interactive graphical edit of one schematic object. It holds the edited object and snaps
 * the cursor by the offset that puts the object's hot spots on the grid. While the mouse moves it
 * shows dX/dY from the start point on the status bar, and Finish clears all hot spot arrays and
 * margins. A command can be rebuilt from JSON: AddCreationParams writes the object's type, unique
 * id and normalised bounds, and SetStateFromObject finds the object again, by unique id first and
 * otherwise by the closest matching bounds. Subclasses supply TransformObject,
 * GetHotSpotsOfInterest and ApplyToObject.
 */
using Melnotro.Sch.Base.Ddt.Json;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.PluginCore;
using Melnotro.Sch.Base.Utils;
using Basic;
using DXP;
using Newtonsoft.Json.Linq;
using NLog;
using RT_InteractiveProcess;
using RT_SchDataModel;
using rt_basic;
using Rt_Schematic;
using System;
using System.Collections.Generic;
using System.Linq;
using SCH.Base;
using SCH.PCB;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Interactive
{
    public partial class GraphicallyEditObjectCmd : CmdBase
    {
        protected const uint DisabledColor = 15658734u;
        /// <summary>
        /// Message codes passed to IRobotManager.SendMessage: Changing when InitInstance takes the
        /// object, and Changed or Unchanged in Finish depending on FinishedSuccessfully.
        /// </summary>
        private const ushort EventPropertiesChanging = 2;
        private const ushort EventPropertiesChanged = 3;
        private const ushort EventPropertiesUnchanged = 5;
        bool canOverrideSnapGrid;
        /// <summary>
        /// Object type ids treated as one group: when the edited object's type is in this set, or
        /// the object is an IIntelligentWire, GetPossibleObjectsToCloneFrom offers the whole set.
        /// </summary>
        private static readonly HashSet<TObjectId> NamedObjects = new HashSet<TObjectId>()
        {
            (TObjectId) 22, (TObjectId) 23, (TObjectId) 24, (TObjectId) 25, (TObjectId) 26, (TObjectId) 27,
            (TObjectId) 28, (TObjectId) 30, (TObjectId) 31, (TObjectId) 37, (TObjectId) 38, (TObjectId) 39,
            (TObjectId) 40, (TObjectId) 41, (TObjectId) 48, (TObjectId) 52, (TObjectId) 55, (TObjectId) 54,
            (TObjectId) 53, (TObjectId) 58, (TObjectId) 59
        };

        /// <summary>
        /// Cache for GetState_ClosestGridPoint, holding the last input point, the Alt state and the
        /// snapped result; InitInstance clears doneClosestGrid so a new object never reuses an old
        /// result.
        /// </summary>
        bool doneClosestGrid;
        bool altKeyPressedClosestGrid;
        private readonly bool enableRobots;
        /// <summary>
        /// Gridded cursor at the moment the object was taken, snapped again in Init; it is the
        /// origin for the status bar dX/dY and for the Alt axis lock.
        /// </summary>
        TLocation startLocation;
        TLocation lastCursorForClosestGridPoint;
        TLocation lastLocationForClosestGridPoint;

        public IGraphicalObject ObjectHandle { get; private set; }

        public IGraphicalObject SaveObject { get; private set; }

        public TLocation LastLocation { get; set; }

        /// <summary>
        /// InitInstance runs while enableRobots still has its default false, so this constructor
        /// sends no Changing message, and Finish sends none either.
        /// </summary>
        public GraphicallyEditObjectCmd(ISCH_GraphicalViewInterface schView, IGraphicalObject handleToObject) :
            base(schView)
        {
            InitInstance(handleToObject);
            enableRobots = false;
        }

        /// <summary>
        /// The object comes later from SetStateFromObject; with enableRobots true, InitInstance
        /// then sends Changing and Finish sends Changed or Unchanged.
        /// </summary>
        public GraphicallyEditObjectCmd(ISCH_GraphicalViewInterface schView) : base(schView)
        {
            enableRobots = true;
        }

        private void InitInstance(IGraphicalObject handleToObject)
        {
            // A null object leaves all state as it was, so SetStateFromObject reports false unless
            // an object was taken earlier.
            if (handleToObject == null)
            {
                return;
            }

            ObjectHandle = handleToObject;
            SaveObject = handleToObject;
            doneClosestGrid = false;
            // Objects in the connective set cannot override the snap grid; CanOverrideSnapGrid
            // returns this flag.
            canOverrideSnapGrid = !RtSchematicExt.ConnectiveObjectsSet.Contains(handleToObject.GetState_ObjectId());
            ObjectHandle.SetState_SelectionFlag(handleToObject.GetState_Selection());
            ObjectHandle.UpdateHighlightedSpots();

            startLocation = GetGriddedCursor();
            LastLocation = startLocation;
            lastCursorForClosestGridPoint = startLocation;
            lastLocationForClosestGridPoint = startLocation;

            if (enableRobots)
            {
                IoCProvider.ResolveOptional<IRobotManager>()?.SendMessage(ObjectHandle, Rt_Schematic.Consts.c_BroadCast, EventPropertiesChanging, Rt_Schematic.Consts.c_NoEventData);
            }
        }

        protected override void AddCreationParams(JObject dataObject)
        {
            base.AddCreationParams(dataObject);
            GetDataObjectForGraphicalObject(ObjectHandle, dataObject);
        }

        /// <summary>
        /// Rebuilds the command from JSON written by AddCreationParams; returns false when the base
        /// state fails or no matching object is found in the current document.
        /// </summary>
        public override bool SetStateFromObject(JObject dataObject)
        {
            if (!base.SetStateFromObject(dataObject))
            {
                return false;
            }

            IGraphicalObject handleToObject = FindGraphicalObjectByDataObject(dataObject);
            InitInstance(handleToObject);
            return ObjectHandle != null;
        }

        /// <summary>
        /// Writes the key read back by FindGraphicalObjectByDataObject, swapping bounds so LowX
        /// &lt;= HighX and LowY &lt;= HighY; for example, x1 = 500 and x2 = 100 are stored as LowX
        /// 100 and HighX 500.
        /// </summary>
        private void GetDataObjectForGraphicalObject(IGraphicalObject g, JObject stateObject)
        {
            TObjectId type = g.GetState_ObjectId();
            string uniqueId = g.GetState_UniqueId();
            var rect = g.GetState_OwnBoundingRectangle();
            if (rect.x1 > rect.x2)
            {
                GeometryUtils.CoordSwap(ref rect.x1, ref rect.x2);
            }

            if (rect.y1 > rect.y2)
            {
                GeometryUtils.CoordSwap(ref rect.y1, ref rect.y2);
            }
                
            stateObject.Add("Type", (int) type);
            stateObject.Add("UniqueId", uniqueId);
            stateObject.Add("LowX", rect.x1);
            stateObject.Add("LowY", rect.y1);
            stateObject.Add("HighX", rect.x2);
            stateObject.Add("HighY", rect.y2);
        }

        /// <summary>
        /// Returns null without a current document. An exact unique id match wins at once;
        /// otherwise the candidate whose bounds differ least within SizeTheSame's tolerance wins.
        /// Because delta carries across containers, each later container must beat the best match
        /// so far.
        /// </summary>
        private IGraphicalObject FindGraphicalObjectByDataObject(JObject dataObject, bool allArea = false)
        {
            // Types listed here are searched inside every object of the mapped container type
            // instead of at document level.
            var innerContainer = new Dictionary<TObjectId, TObjectId>
            {
                { (TObjectId) 40, (TObjectId) 41 },
            };
            var doc = IoCProvider.ResolveOptional<ISch_ServerInterface>()?.GetCurrentSchDocument() as ISchDocument;
            if (doc == null)
            {
                return null;
            }
            
            var type = (TObjectId)dataObject["Type"].ToObject<int>();
            var uniqueId = dataObject["UniqueId"].ToObject<string>();
            int lowX = dataObject["LowX"].ToObject<int>(); 
            int lowY = dataObject["LowY"].ToObject<int>(); 
            int highX = dataObject["HighX"].ToObject<int>(); 
            int highY = dataObject["HighY"].ToObject<int>(); 
                
            IGraphicalObject founded = null;
            IGraphicalObject tempFounded = null;

            // Starting tolerance: a bounds match is accepted only while its summed difference
            // stays below this value, and each accepted match lowers it.
            int delta = 1200000;
            if (innerContainer.ContainsKey(type))
            {
                var iterator = new SchIterator(doc.GetSchDataContainer(), 0, innerContainer[type]);
                foreach (IBasicContainer container in iterator.GetObjects<IBasicContainer>())
                {
                    if (FindGraphicalObjectInternal(container, allArea, lowX, lowY, highX, highY, uniqueId, type, ref delta, ref tempFounded))
                    {
                        if (delta == 0)
                        {
                            return tempFounded;
                        }

                        founded = tempFounded;
                    }
                }
            }
            else
            {
                if (FindGraphicalObjectInternal(doc, allArea, lowX, lowY, highX, highY, uniqueId, type, ref delta, ref tempFounded))
                {
                    founded = tempFounded;
                }
            }

            return founded;
        }

        /// <summary>
        /// Scans the objects of objectId in one container, limited to the stored rectangle unless
        /// allArea is set. Returns true whenever founded is non-null, which also counts a candidate
        /// left there by an earlier call.
        /// </summary>
        private bool FindGraphicalObjectInternal(IBasicContainer container, bool allArea, int lowX, int lowY, int highX, int highY,
            string uniqueId, TObjectId objectId, ref int delta, ref IGraphicalObject founded)
        {
            var iterator = new SchIterator(container.GetSchDataContainer(), 0, objectId);
            if (!allArea)
            {
                iterator.AddFilter_Area(lowX, lowY, highX, highY);
            }

            foreach (IGraphicalObject temp in iterator.GetObjects<IGraphicalObject>())
            {
                if (!string.IsNullOrEmpty(uniqueId) && string.Equals(uniqueId, temp.GetState_UniqueId(), StringComparison.OrdinalIgnoreCase))
                {
                    delta = 0;
                    founded = temp;
                    return true;
                }
                else
                {
                    var rect = temp.GetState_OwnBoundingRectangle();
                    // A looser match is kept, but the scan goes on, because SizeTheSame has
                    // lowered delta and a later object may match more closely.
                    if (SizeTheSame(rect, lowX, lowY, highX, highY, objectId, ref delta))
                    {
                        if (delta == 0)
                        {
                            founded = temp;
                            return true;
                        }

                        founded = temp;
                    }
                } 
            }

            return founded != null;
        }

        /// <summary>
        /// Compares the bounds in the order x1, x2, y1, y2 and stops at the first failure. Equal
        /// bounds pass, and differing bounds that are both multiples of 100_000 fail, apart from
        /// the isSchLib case. Any other difference is added to dt, and the bound passes while the
        /// running dt stays below the incoming delta. For example, with delta 1200000, x1 = 150_050
        /// against 150_000 adds 50; if the other bounds are equal the result is true and delta
        /// becomes 50.
        /// </summary>
        private bool SizeTheSame(TCoordRect rect, int lowX, int lowY, int highX, int highY, TObjectId objectId, ref int delta)
        {
            int dt = 0;
            int localDelta = delta;
            bool BoundTheSame(int rc, int coord)
            {
                bool res = rc == coord;
                // For type 40, a difference of exactly 1_000_000 takes the summing path, and that
                // 1_000_000 is subtracted again, so the bound adds nothing to dt.
                bool isSchLib = objectId == (TObjectId) 40 && Math.Abs(rc - coord) == 1_000_000;
                if (!res && ((rc % 100_000 != 0 || coord % 100_000 != 0) || isSchLib))
                {
                    dt += Math.Abs(rc - coord);
                    if (isSchLib) // fix custom encoding 
                    {
                        dt -= 1_000_000;
                    }
                    res = dt < localDelta;
                }

                return res;
            }

            bool result = BoundTheSame(rect.x1, lowX) && BoundTheSame(rect.x2, highX) && BoundTheSame(rect.y1, lowY) && BoundTheSame(rect.y2, highY);
            if (result)
            {
                // Only a full match lowers delta; a failed comparison leaves delta unchanged even
                // if some bounds were added to dt.
                delta = dt;
            }

            return result;
        }

        /// <summary>
        /// Moves the object to the point on trial, reads the grid offset from its hot spots, moves
        /// it back and returns the shifted point after the Alt lock. A second call with the same
        /// point and Alt state returns the cached result and does not move the object.
        /// </summary>
        protected TLocation GetState_ClosestGridPoint(TLocation point)
        {
            if (doneClosestGrid && GeometryUtils.LocationsEqual(point, lastCursorForClosestGridPoint) &&
                altKeyPressedClosestGrid == AltDown)
            {
                return lastLocationForClosestGridPoint;
            }

            TLocation location = point;

            if (ObjectHandle == null)
            {
                return location;
            }

            // Saved before the trial move because TransformObject overrides may update
            // LastLocation; the object is moved back to this location.
            TLocation lastLoc = LastLocation;

            TransformObject(point);

            TLocation offset = GetOffsetForBestGrid();

            TransformObject(lastLoc);

            location.X += offset.X;
            location.Y += offset.Y;

            location = ProcessSpecialKeys(location);

            doneClosestGrid = true;
            lastCursorForClosestGridPoint = point;
            lastLocationForClosestGridPoint = location;
            altKeyPressedClosestGrid = AltDown;

            return location;
        }

        protected virtual void TransformObject(TLocation location)
        {
        }

        /// <summary>
        /// Returns default, a zero offset, when there is no object. The hot spots come from
        /// GetHotSpotsOfInterest, so with the base version the array handed to SchDocument is
        /// empty.
        /// </summary>
        protected virtual TLocation GetOffsetForBestGrid()
        {
            if (ObjectHandle == null)
            {
                return default;
            }

            IHotSpotArray hotSpotArray = HotSpotArrayFactory.Instance.HotSpotArray_Object();

            GetHotSpotsOfInterest(hotSpotArray);

            TObjectId objectId = ObjectHandle.GetState_ObjectId();
            bool objectIsWire = objectId == (TObjectId) 1 ||
                                RtSchematicExt.ConnectiveObjectsSet.Contains(objectId);

            return SchDocument.GetOffset_ForBestGrid(hotSpotArray, objectIsWire);
        }

        /// <summary>
        /// With Alt held, the point keeps movement only along the axis where the cursor has moved
        /// further from startLocation. For example, start (0, 0) and cursor (500, 200) give dx 500
        /// &gt; dy 200, so Y is pinned to 0; on a tie X is pinned.
        /// </summary>
        protected virtual TLocation ProcessSpecialKeys(TLocation point)
        {
            if (AltDown)
            {
                TLocation cursorLocation = LastCursorLocation;
                var dx = Math.Abs(cursorLocation.X - startLocation.X);
                var dy = Math.Abs(cursorLocation.Y - startLocation.Y);

                if (dx > dy)
                {
                    point.Y = startLocation.Y;
                }
                else
                {
                    point.X = startLocation.X;
                }
            }

            return point;
        }

        protected virtual void GetHotSpotsOfInterest(IHotSpotArray hotSpotArray)
        {
            hotSpotArray.Reset(); //we need to remove all highlighted spots
        }

        protected override IAssistantNotification CreateAssistantNotification(int code)
        {
            return new EditObjectNotification(code, SaveObject);
        }

        public override void Init()
        {
            base.Init();
            // Snaps the start point with the object's hot spots once the base is initialised, so
            // dX/dY and the Alt lock measure from the snapped position.
            startLocation = GetState_ClosestGridPoint(startLocation);
            LastLocation = startLocation;
        }

        public override void Finish()
        {
            base.Finish();

            SchView.UpdateStatusBar();

            ResetMovableAreaMarginRect();

            HotSpotArrayFactory.Instance.HotSpotArray_Object().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedGridSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_MainHotSpots().Reset();

            if (enableRobots)
            {
                // Completes the pair with the Changing message sent in InitInstance.
                var code = FinishedSuccessfully() ? EventPropertiesChanged : EventPropertiesUnchanged;
                IoCProvider.ResolveOptional<IRobotManager>()?.SendMessage(ObjectHandle, Rt_Schematic.Consts.c_BroadCast, code, Rt_Schematic.Consts.c_NoEventData);
            }
        }

        protected virtual void ResetMovableAreaMarginRect()
        {
            SchView.SetState_MovableAreaMargin(0, 0, 0, 0);
        }

        /// <summary>
        /// True for an object that has an owner document but is not yet inside a container; false
        /// when there is no saved object.
        /// </summary>
        protected bool ObjectIsBeingPlaced()
        {
            if (SaveObject == null)
            {
                return false;
            }

            return SaveObject.GetOwnerDocumentExt() != null && !SaveObject.GetState_IsInContainer();
        }

        protected override bool CanOverrideSnapGrid()
        {
            return canOverrideSnapGrid;
        }

        protected override void DrawInverted()
        {
            SchView.DrawInverted(ObjectHandle);
        }

        protected override void ApplyToObject()
        {
        }

        public override void OnMouseMove(TLocation argPoint)
        {
            base.OnMouseMove(argPoint);
            DefaultMouseMoveHandler();
        }

        /// <summary>
        /// Moves the cursor to the gridded position and writes the offset from startLocation to
        /// status bar field 3. The decimal count follows the snap grid text: "0.25" has its dot at
        /// index 1 of length 4, which gives 2 decimals, and text without a dot gives 0.
        /// </summary>
        private void DefaultMouseMoveHandler()
        {
            TLocation cursor = GetGriddedCursor();
            SetCursorPosition(cursor);
            SchView.HidePopupHint();

            var documentExt = ObjectHandle?.GetOwnerDocumentExt();
            if (documentExt == null)
            {
                return;
            }

            int deltaX = cursor.X - startLocation.X;
            int deltaY = cursor.Y - startLocation.Y;
            var unit = documentExt.GetState_Unit();
            string sg = GeometryUtils.CoordUnitToStringNoUnit(documentExt.GetState_SnapGridSize(), unit);
            var dotIdx = sg.IndexOf('.');
            var decimals = dotIdx == -1 ? 0 : sg.Length - dotIdx - 1;
            string dXStatusBarValue = GeometryUtils.CoordUnitToStringFixedDecimals(deltaX, unit, decimals);
            string dYStatusBarValue = GeometryUtils.CoordUnitToStringFixedDecimals(deltaY, unit, decimals);
            DXP.Utils.StatusBarSetState(3, $"dX:{dXStatusBarValue} dY:{dYStatusBarValue}");
        }

        protected override void InitHandlers()
        {
            base.InitHandlers();
            // The dialog edit handler is registered only while interactive processes are not
            // paused; copy-from-object is always registered.
            if (!PauseInteractiveProcesses())
            {
                AddHandler("@PLSCH:InteractiveEditWithDialog", Handle_EditWithDialog);
            }

            AddHandler("@PLSCH:InteractiveCopyFromObject", Handle_CopyFromObject);
        }

        /// <summary>
        /// Moves the physical cursor to the object's reference point and replays a mouse move, so
        /// snapping, the status bar and subclass transforms follow the new position.
        /// </summary>
        protected void UpdateCursorFromObject()
        {
            if (ObjectHandle != null)
            {
                TLocation location = GetCursorLocationFromObject();
                LastLocation = location;
                SchView.SetState_PhysicalCursorXY(location.X, location.Y);
                OnMouseMove(location);
            }
        }

        protected virtual void Handle_EditWithDialog()
        {
            if (ObjectHandle != null && ObjectHandle.Import_FromUser())
            {
                UpdateCursorFromObject();
            }
        }

        /// <summary>
        /// Sets the view's movable margins to the cursor's distances from the four sides of the
        /// bounding box of the object's visible children, after the box corners are normalised.
        /// </summary>
        protected virtual void SetMovableAreaMarginRect()
        {
            if (ObjectHandle != null)
            {
                TCoordRect bbox = new BrAllVisibleChildren(ObjectHandle).Calculate();
                GeometryUtils.ConvertToPositiveSlope(ref bbox.Location1, ref bbox.Location2);
                TLocation cursorLoc = LastCursorLocation;
                SchView.SetState_MovableAreaMargin(cursorLoc.X - bbox.Left, bbox.Top - cursorLoc.Y,
                    bbox.Right - cursorLoc.X, cursorLoc.Y - bbox.Bottom);
            }
        }

        /// <summary>
        /// Collects the types a clone source may have: always the object's own type, plus
        /// NamedObjects for named types and for IIntelligentWire, plus three more ids for type 24
        /// and for IIntelligentWire.
        /// </summary>
        TObjectSet GetPossibleObjectsToCloneFrom(IGraphicalObject graphicalObject)
        {
            TObjectId type = graphicalObject.GetState_ObjectId();

            // Specially handle Wire and Directive inline objects.
            List<TObjectId> possibleObjects = new List<TObjectId> {type};
            bool isIntelligentWire = graphicalObject is IIntelligentWire;

            if (isIntelligentWire || NamedObjects.Contains(type))
            {
                possibleObjects.AddRange(NamedObjects);
            }

            if (isIntelligentWire || type == (TObjectId) 24)
            {
                // cross ref obj id's.
                possibleObjects.Add((TObjectId) 19);
                possibleObjects.Add((TObjectId) 20);
                possibleObjects.Add((TObjectId) 56);
            }

            return new TObjectSet(possibleObjects.ToArray());
        }

        protected virtual TLocation GetCursorLocationFromObject()
        {
            return ObjectHandle?.GetState_Location() ?? default;
        }
    }
}

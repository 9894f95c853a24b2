/*
 * Models a harness connector: a rectangular container of harness entries with one primary
 * connection on a chosen side. It also has a brace whose arc radius follows the room around that
 * connection, and a SchHarnessConnectorType text object that carries the harness type name. Side
 * and primary connection position live in the SchDataHarnessConnector, while arcRadius,
 * highlightBrace and highlightColor are held on this object. The size setters and the position
 * setter recompute arcRadius through UpdateArcRadius after each change. The type object is found
 * or created in Init, reported as a field object, removed on destroy, and moved to the connector's
 * location when auto-positioned.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Rt_Schematic;
using Basic;
using rt_basic;
using RT_SchDataModel;
using RT_Workspace;
using SCHInterfaces;
using Consts = Rt_Schematic.Consts;

#endregion

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchHarnessConnector : SchRectangularEntryContainer, ISch_HarnessConnector, ISchHarnessConnector
    {
        /// <summary>
        /// This is the text object for the harness type; the text getters, GetState_HarnessType and
        /// the hide flag all delegate to it.
        /// </summary>
        private SchHarnessConnectorType harnessConnectorType;

        private bool highlightBrace;
        private uint highlightColor;
        /// <summary>
        /// This is the brace arc radius, kept between 100000 and 1000000 by UpdateArcRadius and
        /// SetState_ArcRadius. It is the only field of this class that CopyFieldsTo copies.
        /// </summary>
        private int arcRadius;

        private SchDataHarnessConnector DataObject { get; }

        protected SchHarnessConnector(SchDataHarnessConnector dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? base.DataObject as SchDataHarnessConnector;
        }

        public static SchHarnessConnector Create(SchDataHarnessConnector dataObject)
        {
            var result = new SchHarnessConnector(dataObject);
            result.Init();
            return result;
        }

        protected override void Init()
        {
            base.Init();
            // If GetOwner on the data object's connector type returns a SchHarnessConnectorType,
            // that object is reused; otherwise one is created from that connector type. This runs
            // before SetState_Default, whose default branch moves the type object.
            harnessConnectorType = DataObject.GetConnectorType().GetOwner() as SchHarnessConnectorType
                                   ?? SchHarnessConnectorType.Create(DataObject.GetConnectorType() as SchDataHarnessConnectorType);
            SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, CreatedByDataObject);
        }

        public override void DestroyObject()
        {
            Remove(harnessConnectorType);
            base.DestroyObject();
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            var result = base.SetFromParameters(parameters);
            var parameterName = RtSchematicExt.ObjectAttributeStringsFilter[136];
            // The value is handed straight to the data object, so no clamping to the side length
            // and no arcRadius update happen here.
            result = result | parameters.Process(parameterName, DataObject.SetPrimaryConnectionPosition);
            parameterName = RtSchematicExt.ObjectAttributeStringsFilter[137];
            // The side text is compared case-insensitively with the state strings for left, right,
            // top and bottom; any other value leaves the side unchanged.
            return result | parameters.Process(parameterName, delegate (string v)
            {
                if (string.Equals(v, RtSchematicExt.GetStateString_LeftRightSide(TLeftRightSide.eLeft), StringComparison.OrdinalIgnoreCase))
                {
                    DataObject.SetSide(TLeftRightSide.eLeft);
                }
                else if (string.Equals(v, RtSchematicExt.GetStateString_LeftRightSide(TLeftRightSide.eRight), StringComparison.OrdinalIgnoreCase))
                {
                    DataObject.SetSide(TLeftRightSide.eRight);
                }
                else if (string.Equals(v, RtSchematicExt.GetStateString_LeftRightSide(TLeftRightSide.eTop), StringComparison.OrdinalIgnoreCase))
                {
                    DataObject.SetSide(TLeftRightSide.eTop);
                }
                else if (string.Equals(v, RtSchematicExt.GetStateString_LeftRightSide(TLeftRightSide.eBottom), StringComparison.OrdinalIgnoreCase))
                {
                    DataObject.SetSide(TLeftRightSide.eBottom);
                }
            });
        }

        #region ISch_HarnessConnector

        public ISch_HarnessConnectorType GetState_SchHarnessConnectorType() => harnessConnectorType;

        /// <summary>
        /// Location is the corner with the smallest X and largest Y. On left and right sides the
        /// position is measured down from it, and on top and bottom sides it is measured
        /// rightwards. For location (0, 1000000) and position 300000, the left side gives (0,
        /// 700000). The bottom side with YSize 500000 gives (300000, 500000).
        /// </summary>
        public TLocation GetState_MasterEntryLocation()
        {
            var result = GetState_Location();
            switch (DataObject.GetSide())
            {
                case TLeftRightSide.eLeft:
                    result.Y -= GetState_PrimaryConnectionPosition();
                    break;
                case TLeftRightSide.eRight:
                    result.X += GetState_XSize();
                    result.Y -= GetState_PrimaryConnectionPosition();
                    break;
                case TLeftRightSide.eTop:
                    result.X += GetState_PrimaryConnectionPosition();
                    break;
                case TLeftRightSide.eBottom:
                    result.X += GetState_PrimaryConnectionPosition();
                    result.Y -= GetState_YSize();
                    break;
                default:
                    break;
            }

            return result;
        }

        public bool GetState_HighlightBrace() => highlightBrace;

        public uint GetState_HighlightColor() => highlightColor;

        public int GetState_ArcRadius() => arcRadius;

        public int GetState_PrimaryConnectionPosition() => DataObject.GetPrimaryConnectionPosition();

        public void SetState_PrimaryConnectionPosition(int value)
        {
            // The value is clamped to [200000, length − 200000], where length is XSize on top or
            // bottom and YSize otherwise. Max runs last, so a side shorter than 400000 yields
            // 200000. With YSize 2000000 on the left side, 1900000 becomes 1800000 and 50000
            // becomes 200000.
            var minVal = Math.Min(value, (IsVertical() ? GetState_XSize() : GetState_YSize()) - 200000);
            minVal = Math.Max(minVal, 200000);
            DataObject.SetPrimaryConnectionPosition(minVal);
            UpdateArcRadius();
        }

        public bool GetState_HideHarnessConnectorType() => harnessConnectorType.GetState_IsHidden();

        public IHarnessConnectorType GetState_HarnessConnectorType() => harnessConnectorType;

        public bool IsVertical()
        {
            var side = DataObject.GetSide();
            return side == TLeftRightSide.eTop || side == TLeftRightSide.eBottom;
        }

        public void SetState_HighlightBrace(bool value)
        {
            highlightBrace = value;
            if (value)
            {
                // The colour is captured only when the highlight is switched on; switching it off
                // keeps the last captured colour.
                highlightColor = GetState_Color();
            }
        }

        public void SetState_HarnessEntriesFromHarnessDefinition(IHarnessDefinition harnessDefinition, SCHInterfaces.ISchDocument schDocument, bool sortEntries)
        {
            if (harnessDefinition == null)
                return;
            
            var gridSnapping = schDocument.GetState_SnapGridSize();
            var y = gridSnapping;
            var harnessEntries = new List<string>();
            var entryCount = harnessDefinition.DM_GetState_EntryCount();
            for (var i = 0; i < entryCount; i++)
            {
                harnessEntries.Add(harnessDefinition.DM_GetState_Entry(i));
            }

            if (sortEntries)
            {
                harnessEntries.Sort(StringComparer.OrdinalIgnoreCase);
            }

            // Entries are spaced downwards starting one grid step below the top, and each step is
            // the larger of the snap grid and the unit system's minimum entry offset. With a
            // 100000 grid and a smaller minimum, three entries land at 100000, 200000 and 300000.
            foreach (var point in harnessEntries)
            {
                var entry = ObjectsFactory.Instance.GetGlobalCopy<ISchHarnessEntry>(TObjectId.ID_ENTRY, schDocument.GetState_UnitSystem());
                // If the factory returns null, the method stops at once: entries already added
                // stay, but the size and primary position below are not updated.
                if (entry == null)
                    return;
                AddContainedObject(entry);
                // set name of new entry
                entry.SetState_FromHarnessDefinitionEntry(point);
                // set distance from top of harness entry
                entry.SetState_DistanceFromTop(y);
                // update location of harness entry
                entry.SetLocationFromSideAndDistanceFromTop(this);
                // also update next distance from top for new harness entry
                y += Math.Max(gridSnapping, Consts.cHarnessEntryMinOffset[schDocument.GetState_UnitSystem()]);
            }

            // The height is shrunk first so the enclose step starts small, while the YSize setter
            // still enforces its minimum. One grid step is then added as a bottom margin. The
            // primary position is snapped to the grid point nearest half the height and written
            // directly to the data object.
            SetState_YSize(100000);
            AdjustSizeToEncloseAllSheetEntries(schDocument);
            SetState_YSize(GetState_YSize() + gridSnapping);
            DataObject.SetPrimaryConnectionPosition(schDocument.GridCoordinateClosest(GetState_YSize() / 2));
            UpdateArcRadius();
        }

        public void SetState_ArcRadius(int value)
        {
            // Min runs before Max, so 2500000 becomes 1000000 and 0 becomes 100000.
            arcRadius = Math.Min(value, 1000000);
            arcRadius = Math.Max(arcRadius, 100000);
        }

        public void SetState_HideHarnessConnectorType(bool value)
        {
            harnessConnectorType.SetState_IsHidden(value);
        }

        #endregion ISch_HarnessConnector

        #region ISchRectangularEntryContainer

        public override void SetState_Dimmed(bool b)
        {
            base.SetState_Dimmed(b);
            // Undimming always clears the brace highlight; dimming leaves it as it is.
            if (!b)
            {
                highlightBrace = false;
            }
        }

        public override void SetState_XSize(int value)
        {
            // The brace on the primary connection's side reaches 2 × arcRadius into the body, so
            // the size across that side is at least that; along the side the minimum is 400000,
            // and UpdateArcRadius fits the arcs to its length.
            var minVal = IsVertical() ? 400000 : arcRadius * 2;
            base.SetState_XSize(Math.Max(value, minVal));
            UpdateArcRadius();
        }

        public override void SetState_YSize(int value)
        {
            // On a top or bottom side the height runs across the primary side, so its minimum is 2
            // × arcRadius; on a left or right side it is the side length, with a minimum of
            // 400000.
            var minVal = IsVertical() ? arcRadius * 2 : 400000;
            base.SetState_YSize(Math.Max(value, minVal));
            UpdateArcRadius();
        }

        #endregion ISchRectangularEntryContainer
        #region ISch_RectangularGroup

        #endregion ISch_RectangularGroup
        #region ISch_ParametrizedGroup

        /// <summary>
        /// Text, identifier and harness type all come from the type object, so changing the harness
        /// type changes all three.
        /// </summary>
        public override string GetState_Text() => harnessConnectorType.GetState_Text();

        public override string GetState_IdentifierString() => harnessConnectorType.GetState_Text();

        public string GetState_HarnessType() => harnessConnectorType.GetState_Text();

        public void SetState_HarnessType(string value)
        {
            harnessConnectorType.SetState_Text(value);
        }

        #endregion ISch_ParametrizedGroup

        #region ISchBasicContainer

        public ISch_HarnessEntry CreateEntry()
        {
            // This falls back to the current document, and then to the global default unit system
            // when there is no document at all.
            var schDocument = GetOwnerDocumentExt() ?? SchInterfaces.GetCurrentSchDocument();
            var UnitSystem = schDocument?.GetState_UnitSystem() ?? IoCProvider.Resolve<IGlobalSettings>().GetDefaultUnitSystem();
            var result = ObjectsFactory.Instance.GetGlobalCopy<SchHarnessEntry>(TObjectId.ID_ENTRY, UnitSystem);
            if (result == null)
                return null;

            // The new entry goes one grid step below the lowest existing entry: with entries at
            // 100000 and 300000 and a 100000 grid, it gets 400000. With no entries it gets one
            // grid step, and without a document the step is 0.
            var maxPos = 0;
            var list = new SafeInterfaceList();
            GetState_AllSheetEntrys(list);
            foreach (ISchHarnessEntry item in list.GetItems<ISchHarnessEntry>())
            {
                var distanceFromTop = item.GetState_DistanceFromTop();
                if (maxPos < distanceFromTop)
                    maxPos = distanceFromTop;
            }

            var gridSize = schDocument?.GetState_SnapGridSize() ?? 0;
            maxPos += gridSize;
            result.SetState_DistanceFromTop(maxPos);
            AddContainedObject(result);
            result.SetLocationFromSideAndDistanceFromTop(this);
            AdjustSizeToEncloseAllSheetEntries(schDocument);
            
            return result;
        }

        public void DeleteEntry(ISch_HarnessEntry entry)
        {
            RemoveContainedObject(entry as ISchHarnessEntry);
        }

        #endregion ISchBasicContainer

        public TLeftRightSide GetState_Side() => DataObject.GetSide();
        public void SetState_Side(TLeftRightSide value) => DataObject.SetSide(value);


        /// <summary>
        /// Of this class's fields, only arcRadius is copied; highlightBrace and highlightColor are
        /// not.
        /// </summary>
        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);
            if (container is SchHarnessConnector other)
            {
                other.arcRadius = arcRadius;
            }
        }

        protected override void GetFieldObjects(ICollection<SchBasicContainer> list)
        {
            base.GetFieldObjects(list);
            list.Add(harnessConnectorType);
        }

        protected override bool HasFieldObjects() => true;

        #region ISchCommon

        public override void SetState_Default(TUnitSystem unit, bool isNewObject = true, bool byDataObject = false)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);

            // For an object built from existing data, this branch only derives arcRadius from the
            // stored size and position; new objects get the defaults below.
            if (byDataObject)
            {
                UpdateArcRadius();
            }
            else
            {
                // use default values
                arcRadius = 1000000;
                // arcRadius is set before SetState_YSize because that setter's minimum uses it,
                // and it is recomputed once the connection is centred.
                SetState_YSize(2000000);
                // This centres the connection. On a left or right side with YSize 2000000 the
                // position is 1000000, and UpdateArcRadius then gives min(1000000, 1000000) / 2 =
                // 500000.
                DataObject.SetPrimaryConnectionPosition(GetState_YSize() / 2);
                UpdateArcRadius();
                harnessConnectorType.MoveToXY(GetState_Location().X, GetState_Location().Y);
            }

            highlightBrace = false;
        }

        public override void Mirror(TLocation axisLocation)
        {
            // Left and right swap sides. On top or bottom the side stays and the position is
            // measured from the other end, so with XSize 1000000 a position of 300000 becomes
            // 700000. The base mirror runs afterwards.
            if (DataObject.GetSide() == TLeftRightSide.eLeft)
            {
                DataObject.SetSide(TLeftRightSide.eRight);
            }
            else if (DataObject.GetSide() == TLeftRightSide.eRight)
            {
                DataObject.SetSide(TLeftRightSide.eLeft);
            }
            else if (DataObject.GetSide().OneOf(TLeftRightSide.eTop, TLeftRightSide.eBottom))
            {
                DataObject.SetPrimaryConnectionPosition(GetState_XSize() - DataObject.GetPrimaryConnectionPosition());
            }

            base.Mirror(axisLocation);
        }

        public override void OffsetParameters_Default()
        {
            // Without auto-positioning, the type text stays where it was placed; otherwise it is
            // moved to the connector's location.
            if (!harnessConnectorType.GetState_Autoposition())
                return;

            var location = GetState_Location();
            harnessConnectorType.MoveToXY(location.X, location.Y);
        }

        public override void RotateBy90(TLocation centerLocation, TRotationBy90 rotateBy)
        {
            if (rotateBy == TRotationBy90.NO_ROTATION)
                return;

            // Side, position and location are captured before the base rotation changes them.
            // Every entry is rotated as if it lay on the side opposite the primary connection,
            // whatever side it reports.
            var containerLocation = GetState_Location();
            var originalEntrySide = GetState_Side();
            var originalEntryPosition = GetState_PrimaryConnectionPosition();
            var mainEntrySide = originalEntrySide.GetOppositeSide();
            // call base implementation for all fields
            base.RotateBy90(centerLocation, rotateBy);
            // move location depending on rotation amount
            containerLocation = GeometryUtils.RotateLocation(centerLocation, rotateBy, containerLocation);
            // The sizes read here are still the pre-rotation ones, because the width and height
            // swap comes later.
            switch (rotateBy)
            {
                case TRotationBy90.ROTATE_BY_90_DEGREE:
                    containerLocation.Y += GetState_XSize();
                    break;
                case TRotationBy90.ROTATE_BY_180_DEGREE:
                    containerLocation.X -= GetState_XSize();
                    containerLocation.Y += GetState_YSize();
                    break;
                case TRotationBy90.ROTATE_BY_270_DEGREE:
                    containerLocation.X -= GetState_YSize();
                    break;
            }

            SetState_Location(containerLocation);

            // rotate main harness connector primary entry, and
            if (rotateBy.OneOf(TRotationBy90.ROTATE_BY_90_DEGREE, TRotationBy90.ROTATE_BY_270_DEGREE))
            {
                // The swap goes through the size setters, so their minimums apply and arcRadius is
                // recomputed.
                var xSize = GetState_XSize();
                SetState_XSize(GetState_YSize());
                SetState_YSize(xSize);
            }

            // These sizes are read after the swap. The primary position below is written through
            // the clamping setter.
            var xSizeUnrotated = GetState_XSize();
            var ySizeUnrotated = GetState_YSize();
            var rotatedEntry = GeometryUtils.RotateEntry(originalEntrySide, originalEntryPosition, rotateBy, xSizeUnrotated, ySizeUnrotated);
            SetState_Side(rotatedEntry.Item1);
            SetState_PrimaryConnectionPosition(rotatedEntry.Item2);

            // and all other entries
            var allSheetEntries = new SafeInterfaceList();
            GetState_AllSheetEntrys(allSheetEntries);
            foreach (var harnessEntry in allSheetEntries.GetItems<IBasicEntry>())
            {
                rotatedEntry = GeometryUtils.RotateEntry(mainEntrySide, harnessEntry.GetState_DistanceFromTop(), rotateBy, xSizeUnrotated, ySizeUnrotated);
                harnessEntry.SetState_Side(rotatedEntry.Item1);
                harnessEntry.SetState_DistanceFromTop(rotatedEntry.Item2);
                harnessEntry.SetLocationFromSideAndDistanceFromTop(this);
            }

            // recalc offsets
            this.OffsetParameters_Default();
        }

        public override void AdjustSizeToEncloseAllSheetEntries(SCHInterfaces.ISchDocument schDocument)
        {
            // The base resize can move the location. The Y shift is added to the position on every
            // side, which on a left or right side keeps the primary connection at the same
            // absolute Y: if the location rises by 100000, the position grows by 100000.
            var oldLocation = GetState_Location();
            base.AdjustSizeToEncloseAllSheetEntries(schDocument);
            var delta = GetState_Location().Y - oldLocation.Y;
            DataObject.SetPrimaryConnectionPosition(DataObject.GetPrimaryConnectionPosition() + delta);
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.ID_HARNESSCONNECTOR;
        }

        public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
        {
            base.HandleAfterImportEvent(fileFormatVersion);

            // For NON_FILE_SPECIFIC, this re-applies the stored position through the setter so it
            // is clamped to the side and arcRadius is recomputed.
            if (fileFormatVersion == TFileFormatVersion.NON_FILE_SPECIFIC)
            {
                SetState_PrimaryConnectionPosition(DataObject.GetPrimaryConnectionPosition());
            }
        }

        private void UpdateArcRadius()
        {
            // The distance is from the primary position to the nearer end of its side, using XSize
            // for top or bottom and YSize otherwise. At 2000000 or more the radius is capped at
            // 1000000, above 200000 it is half the distance, and otherwise it is 100000. YSize
            // 1500000 with position 400000 gives min(400000, 1100000) = 400000, so 200000.
            var minVal = Math.Min(DataObject.GetPrimaryConnectionPosition(), (IsVertical() ? GetState_XSize() : GetState_YSize()) - DataObject.GetPrimaryConnectionPosition());

            if (minVal >= 2000000)
            {
                arcRadius = 1000000;
            }
            else if (minVal > 200000)
            {
                arcRadius = minVal / 2;
            }
            else
            {
                arcRadius = 100000;
            }
        }

        #endregion ISchCommon
    }
}

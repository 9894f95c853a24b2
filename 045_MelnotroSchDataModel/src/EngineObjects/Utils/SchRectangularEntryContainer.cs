/*
 * Rectangular container whose entries sit on its four sides, each placed by a side and a distance
 * along that side. Resizing, mirroring and entry listing all walk the entry children of the shared
 * data object through SchIterator. Any change to an entry's side or distance is followed by
 * re-placing the entry or by a size update. On top of the X/Y sizing inherited from the
 * rectangular group, the class adds line width, parameter loading and a border-gap hook.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Autofac;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;
using rt_basic;
using RT_Workspace;
using SCHInterfaces;
using TSize = Rt_Schematic.TSize;
// ReSharper disable ArrangeStaticMemberQualifier

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public class SchRectangularEntryContainer : SchRectangularGroup, IRectangularEntryContainer
    {
        /// <summary>
        /// The same data object the base classes hold, typed for line-width access; all state goes
        /// through it.
        /// </summary>
        SchDataRectangularEntryContainer DataObject { get; }

        public SchRectangularEntryContainer(SchDataRectangularEntryContainer dataObject) : base(dataObject)
        {
            // A null argument falls back to the base container's data object; if that object is of
            // another type, the property stays null.
            DataObject = dataObject ?? ((SchContainer) this).DataObject as SchDataRectangularEntryContainer;
        }

        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            base.SetState_Default(unit, isNewObject, byDataObject);
            SetOwnerContainerForFieldObjects();
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit | makes every parameter handler run even after one succeeds.
            // The result is true if the base or any handler applied a value. LineWidth is parsed
            // as int and cast to TSize.
            return base.SetFromParameters(parameters) |
                   ParameterUtils.Process(parameters, "XSize", SetState_XSize) |
                   ParameterUtils.Process(parameters, "YSize", SetState_YSize) | ParameterUtils.Process<int>(parameters,
                       "LineWidth", v => { DataObject.SetLineWidth((TSize) v); }) |
                   ParameterUtils.Process(parameters, "AreaColor", SetState_AreaColor);
        }

        /// <summary>
        /// Shifts and grows the rectangle so every entry's distance lies inside it. max1/min1 track
        /// top and bottom entries, which run along X, and max2/min2 track left and right entries,
        /// which run along Y. Does nothing when no document is given.
        /// </summary>
        public virtual void AdjustSizeToEncloseAllSheetEntries([MarshalAs(UnmanagedType.Interface)] ISchDocument schDocument)
        {
            if(schDocument==null)
                return;
            
            // Maximums start at -1 and minimums at 0, so a minimum only changes for negative
            // distances, that is, for entries beyond the starting edge.
            var max1 = -1;
            var max2 = -1;
            var min1 = 0;
            var min2 = 0;
            foreach (var child in SchIterator.GetObjects<IBasicEntry>(DataObject, 0, RtSchematicExt.EntryObjectsSet))
            {
                int value = child.GetState_DistanceFromTop();
                switch (child.GetState_Side())
                {
                    case TLeftRightSide.eLeftSide:
                    case TLeftRightSide.eRightSide:
                        // A value that sets a new maximum skips the minimum check. No case is
                        // lost, because any value above a maximum of at least -1 is 0 or more and
                        // cannot be below a minimum of at most 0.
                        if (value > max2)
                            max2 = value;
                        else
                        {
                            if (value < min2)
                                min2 = value;
                        }
                        break;
                    case TLeftRightSide.eTopSide:
                    case TLeftRightSide.eBottomSide:
                        if (value > max1)
                            max1 = value;
                        else
                        {
                            if (value < min1)
                                min1 = value;
                        }
                        break;
                }
            }

            // The border gap widens the bounds only when there is a snap grid. Negative minimums
            // are pushed further out and zero ones are left alone. The gap is 0 unless a subclass
            // overrides it.
            if (schDocument.GetState_SnapGridSize() != 0)
            {
                max1 += GetState_MinBorderGap();
                max2 += GetState_MinBorderGap();
                if (min1 < 0)
                    min1 -= GetState_MinBorderGap();
                if (min2 < 0)
                    min2 -= GetState_MinBorderGap();
            }

            // Subtracting the zero or negative minimum makes the smallest distance 0; for example,
            // min2 = -10 turns -10 into 0 and 30 into 40.
            foreach (var child in SchIterator.GetObjects<IBasicEntry>(DataObject, 0, RtSchematicExt.EntryObjectsSet))
            {
                switch (child.GetState_Side())
                {
                    case TLeftRightSide.eLeftSide:
                    case TLeftRightSide.eRightSide:
                        child.SetState_DistanceFromTop(child.GetState_DistanceFromTop() - min2);
                        break;
                    case TLeftRightSide.eTopSide:
                    case TLeftRightSide.eBottomSide:
                        child.SetState_DistanceFromTop(child.GetState_DistanceFromTop() - min1);
                        break;
                }
            }

            // The body moves over the entries that were past its edge, grows by the same amount,
            // and then the maximums are shifted into the new frame. Example: min1 = -10, max1 = 50
            // and XSize 40 give a move of 10 left, XSize 50 and max1 60, so XSize is raised to 60.
            // Y moves by -min2, which is upward for a negative min2.
            MoveByXY(min1, -min2);
            SetState_XSize(GetState_XSize() - min1);
            SetState_YSize(GetState_YSize() - min2);
            max1 -= min1;
            max2 -= min2;

            // Sizes only grow here, so a rectangle already larger than its entries keeps its size.
            if (max1 > GetState_XSize())
                SetState_XSize(max1);

            if (max2 > GetState_YSize())
                SetState_YSize(max2);

            SetState_xSizeySize();
        }

        /// <summary>
        /// Appends to the caller's list without clearing it.
        /// </summary>
        public virtual void GetState_AllSheetEntrys(ISafeInterfaceList list)
        {
            foreach (var item in SchIterator.GetObjects<IBasicEntry>(DataObject, 0, RtSchematicExt.EntryObjectsSet))
            {
                list.Add_ISafeInterfaceList(item);
            }
        }

        /// <summary>
        /// The same traversal as above, typed as sheet entries and copied into a new list.
        /// </summary>
        protected List<ISchSheetEntry> GetState_AllSheetEntrys2()
        {
            return SchIterator.GetObjects<ISchSheetEntry>(DataObject, 0, RtSchematicExt.EntryObjectsSet).ToList();
        }

        public virtual TSize GetState_LineWidth()
        {
            return DataObject.GetLineWidth();
        }

        /// <summary>
        /// Zero here, so AdjustSizeToEncloseAllSheetEntries adds no margin unless a subclass
        /// overrides this.
        /// </summary>
        public virtual int GetState_MinBorderGap()
        {
            return 0;
        }

        public virtual void SetState_LineWidth(TSize value)
        {
            DataObject.SetLineWidth(value);
        }

        public virtual void ToggleIOType()
        {
        }

        /// <summary>
        /// Flips the rectangle about the axis. Then it swaps left and right entries, measures top
        /// and bottom entries from the opposite end, and re-places every entry. Texts that are not
        /// autopositioned are mirrored one by one, and parameters are re-offset last.
        /// </summary>
        public override void Mirror(TLocation axisLocation)
        {
            var nlLocation = GeometryUtils.MirrorCoords(axisLocation, GetState_Location());
            // Subtracting the width keeps the location at the rectangle's left edge after the
            // flip.
            nlLocation.X -= GetState_XSize();
            SetState_Location(nlLocation);
            ISafeInterfaceList safeInterfaceList = new SafeInterfaceList(null);   
            GetState_AllSheetEntrys(safeInterfaceList);
            var entries = safeInterfaceList.GetItems<IBasicEntry>();
            foreach (var variable in entries)
            {
                switch (variable.GetState_Side())
                {
                    case TLeftRightSide.eLeftSide:
                        variable.SetState_Side(TLeftRightSide.eRightSide);
                        break;
                    case TLeftRightSide.eRightSide:
                        variable.SetState_Side(TLeftRightSide.eLeftSide);
                        break;
                    case TLeftRightSide.eTopSide:
                        // Example: with XSize 100, an entry 30 along the top ends up 70 along it.
                        variable.SetState_DistanceFromTop(this.GetState_XSize() - variable.GetState_DistanceFromTop());
                        break;
                    case TLeftRightSide.eBottomSide:
                        variable.SetState_DistanceFromTop(this.GetState_XSize() - variable.GetState_DistanceFromTop());
                        break;
                }

                // Recomputes the entry's position from its new side and distance relative to this
                // container.
                variable.SetLocationFromSideAndDistanceFromTop(this);
            }
            
            foreach (var child in SchIterator.GetObjects<IComplexText>(DataObject, 0, RtSchematicExt.SpatialObjectsSet))
            {
                // Autopositioned texts are left out of the per-text mirroring.
                if (!child.GetState_Autoposition())
                    child.Mirror(axisLocation);
            }
            OffsetParameters_Default();
        }
    }
}

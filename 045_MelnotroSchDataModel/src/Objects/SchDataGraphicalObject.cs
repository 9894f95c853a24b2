/*
 * Holds the position, owner part, colour and lock state that graphical schematic objects add to
 * container behaviour, and carries these through copying, defaulting and moving. The copy
 * constructor assigns the fields directly, while CopyFieldsTo passes them through the target's
 * setters; a target that is not graphical gets only the base container fields. MoveByXY shifts
 * this object's own location and then repeats the same shift on each graphical object from a
 * cached spatial iterator, releasing the iterator in a finally block. MarkFontEntryInFontTable
 * walks the whole subtree and asks each graphical descendant to mark its font, and types that own
 * a font override it to add their own.
 */
using System;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;
using rt_basic;



namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataGraphicalObject : SchDataContainer, ISchDataGraphicalObject
    {
        /// <summary>
        /// A new object starts at the origin with owner part -1; the other fields keep their type
        /// defaults until SetDefault runs.
        /// </summary>
        public SchDataGraphicalObject(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            ownerPartId = -1;
            location.X = 0;
            location.Y = 0;
        }
        
        /// <summary>
        /// Assigns every graphical field directly rather than through setters. TLocation is written
        /// member by member without being created, so it is a value type and the copy gets its own
        /// location.
        /// </summary>
        public SchDataGraphicalObject(SchDataGraphicalObject dataGraphicalObject) : base(dataGraphicalObject)
        {
            location = dataGraphicalObject.location;
            ownerPartId = dataGraphicalObject.ownerPartId;
            graphicallyLocked = dataGraphicalObject.graphicallyLocked;
            ownerPartDisplayMode = dataGraphicalObject.ownerPartDisplayMode;
            selectionMemoryFlags = dataGraphicalObject.selectionMemoryFlags;
            unionIndex = dataGraphicalObject.unionIndex;
            color = dataGraphicalObject.color;
            areaColor = dataGraphicalObject.areaColor;
        }

        public bool GetGraphicallyLocked()
        {
            return graphicallyLocked;
        }

        public virtual TLocation GetLocation()
        {
            return location;
        }
        
        public byte GetOwnerPartDisplayMode()
        {
            return ownerPartDisplayMode;
        }

        public int GetOwnerPartId()
        {
            return ownerPartId;
        }

        public byte GetSelectionMemoryFlags()
        {
            return selectionMemoryFlags;
        }

        public int GetUnionIndex()
        {
            return unionIndex;
        }

        public void SetGraphicallyLocked(bool value)
        {
            graphicallyLocked = value;
        }

        public virtual void SetLocation(TLocation value)
        {
            location = value;
        }
        
        public void SetOwnerPartDisplayMode(byte value)
        {
            ownerPartDisplayMode = value;
        }

        public void SetOwnerPartId(int value)
        {
            ownerPartId = value;
        }

        public void SetSelectionMemoryFlags(byte value)
        {
            selectionMemoryFlags = value;
        }

        public void SetUnionIndex(int value)
        {
            unionIndex = value;
        }

        public uint GetColor()
        {
            return color;
        }

        public void SetColor(uint value)
        {
            color = value;
        }

        public uint GetAreaColor()
        {
            return areaColor;
        }

        public void SetAreaColor(uint value)
        {
            areaColor = value;
        }

        /// <summary>
        /// Iterates the whole depth below this object, matching only the spatial object ids plus
        /// eHarnessConnector. The id set is copied and grown by one slot to add that extra id, and
        /// each graphical match then marks its own font.
        /// </summary>
        public virtual void MarkFontEntryInFontTable()
        {
            var schDataIterator = new SchDataIterator(this);
            schDataIterator.SetDepth(TLookupDepth.eDepthWhole);
            var array = SchDataConsts.SpatialObjectObjectIdSet.Clone() as TObjectId[];
            Array.Resize(ref array, array.Length + 1);
            array[array.Length - 1] = TObjectId.eHarnessConnector;
            var filter = new TObjectSet(array);
            schDataIterator.AddObjectIdFilter(filter);
            foreach (ISchDataObject anObj in schDataIterator)
            {
                var iSchDataGraphicalObject2 = anObj as ISchDataGraphicalObject;
                if (iSchDataGraphicalObject2 != null)
                {
                    iSchDataGraphicalObject2.MarkFontEntryInFontTable();
                }
            }
        }

        /// <summary>
        /// Adds the offset to this object's location first, then passes the same offset to each
        /// graphical object the spatial iterator yields, so those objects move with it. For
        /// example, a location of (10,20) moved by (5,-5) becomes (15,15), and each of those
        /// objects shifts by (5,-5).
        /// </summary>
        public virtual void MoveByXY(int x, int y)
        {
            location.X += x;
            location.Y += y;
            var spatialIterator = SchDataIteratorCacheSpatial.AcquireIterator(this);
            try
            {
                foreach (ISchDataObject schData in spatialIterator)
                {
                    var iSchData = schData as ISchDataGraphicalObject;
                    if (iSchData != null)
                    {
                        iSchData.MoveByXY(x, y);
                    }
                }
            }
            finally
            {
                // The iterator comes from a shared cache, so it is handed back even when a move
                // throws.
                SchDataIteratorCacheSpatial.ReleaseIterator(spatialIterator);
            }
        }

        /// <summary>
        /// Turns an absolute target into an offset from the stored location field, not from the
        /// virtual GetLocation. Moving from (10,20) to (30,5) calls MoveByXY(20,-15).
        /// </summary>
        public void MoveToXY(int x, int y)
        {
            MoveByXY(x - location.X, y - location.Y);
        }

        /// <summary>
        /// Base fields are copied first, and a target that is not graphical stops there. Values go
        /// through the target's setters, so any override of SetLocation on the target runs.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            var iSchDataGraphicalObject = argDataObject as ISchDataGraphicalObject;
            if (iSchDataGraphicalObject == null)
            {
                return;
            }
            iSchDataGraphicalObject.SetLocation(location);
            iSchDataGraphicalObject.SetOwnerPartId(ownerPartId);
            iSchDataGraphicalObject.SetOwnerPartDisplayMode(ownerPartDisplayMode);
            iSchDataGraphicalObject.SetUnionIndex(unionIndex);
            iSchDataGraphicalObject.SetGraphicallyLocked(graphicallyLocked);
            iSchDataGraphicalObject.SetColor(color);
            iSchDataGraphicalObject.SetAreaColor(areaColor);
            iSchDataGraphicalObject.SetSelectionMemoryFlags(selectionMemoryFlags);
        }

        /// <summary>
        /// Resets the location to the origin, the owner part to -1 and the union index to 0, and
        /// takes the border and fill colours from the colour preferences singleton.
        /// graphicallyLocked, ownerPartDisplayMode and selectionMemoryFlags are not reset here.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            location.X = 0;
            location.Y = 0;
            ownerPartId = -1;
            unionIndex = 0;
            color = SchDataColorPreferences.Instance.GetGraphicalBorder();
            areaColor = SchDataColorPreferences.Instance.GetGraphicalFill();
            SetGeneralField(0);
        }

        private TLocation location;
        /// <summary>
        /// Set to -1 by both the constructor and SetDefault.
        /// </summary>
        private int ownerPartId;
        private bool graphicallyLocked;
        private byte ownerPartDisplayMode;
        private byte selectionMemoryFlags;
        private int unionIndex;
        private uint color;
        private uint areaColor;
    }
}

/*
 * Wraps a junction data object as a schematic engine object. Create constructs it and then runs
 * Init, which applies default state for the preferred unit system. The size and lock accessors
 * read and write the shared DataObject. The bounding box comes from the location plus a size
 * lookup table, and "Size"/"Locked" parameters are applied on top of the base parameters.
 */
using Melnotro.DotNetSupport;
using System.Collections.Generic;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Basic;
using rt_basic;
using Rt_Schematic;
using Melnotro.Sch.DataModel.Preferences;
using TSize = Rt_Schematic.TSize;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchJunction : SchGraphicalObject, ISch_Junction
    {
        SchDataJunction DataObject
        {
            get;
        }

        protected SchJunction(SchDataJunction dataObject)
            : base(dataObject)
        {
            // When the argument is null, this falls back to the base data object; `as` yields null
            // if that object is not a SchDataJunction.
            this.DataObject = dataObject ?? base.DataObject as SchDataJunction;
        }

        public static SchJunction Create(SchDataJunction dataObject)
        {
            var res = new SchJunction(dataObject);
            // Init is virtual, so it runs here after construction, when DataObject is already
            // assigned for the override.
            res.Init();
            return res;
        }

        protected override void Init()
        {
            base.Init();

            this.SetState_Default(SchDataPreferences.Instance.GetDefaultUnitSystem(), true, base.CreatedByDataObject);
        }

        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eJunction;
        }

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit `|` runs every processor; the result is true if any one
            // returns true.
            return base.SetFromParameters(parameters)
                | parameters.Process("Size", (int v) => DataObject.SetSize((TSize)v))
                | parameters.Process("Locked");
        }

        public override bool CanDragWires()
        {
            return true;
        }

        public override string GetState_IdentifierString()
        {
            TLocation pt = GetState_Location();
            // Produces text such as "100, 50" for a junction at (100, 50).
            return $"{pt.X}, {pt.Y}";
        }

        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            TLocation pt = GetState_Location();
            // The stored size indexes cJunctionSizeArray directly, so it must lie within the
            // array's bounds.
            var sizeForJunction = Consts.cJunctionSizeArray[DataObject.GetSize()];
            // At (100, 50) with a table entry of 2, the box is Left 95, Right 105, Bottom 45, Top
            // 55, with a fixed 3-unit margin on each side.
            return new TCoordRect()
            {
                Left = pt.X - sizeForJunction - 3,
                Right = pt.X + sizeForJunction + 3,
                Bottom = pt.Y - sizeForJunction - 3,
                Top = pt.Y + sizeForJunction + 3
            };
        }

        public void SetState_Size(TSize size)
        {
            DataObject.SetSize(size);
        }

        public void SetState_Locked(bool locked)
        {
            DataObject.SetLocked(locked);
        }

        public TSize GetState_Size()
        {
            return DataObject.GetSize();
        }

        public bool GetState_Locked()
        {
            return DataObject.GetLocked();
        }
    }

}

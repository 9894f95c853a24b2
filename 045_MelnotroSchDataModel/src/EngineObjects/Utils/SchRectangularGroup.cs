/*
 * Rectangle-shaped group that stores its width and height in the data object and forwards sizing
 * to it; its bounding box is derived from the location plus those sizes.
 */
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Autofac;
using Rt_Schematic;
using rt_basic;
using SCHInterfaces;

// ReSharper disable ArrangeStaticMemberQualifier

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public class SchRectangularGroup : SchParametrizedGroup, ISch_RectangularGroup, IRectangularGroup
    {
        SchDataRectangularGroup DataObject { get; }

        protected SchRectangularGroup(SchDataRectangularGroup dataObject) : base(dataObject)
        {
            // A null argument falls back to the base container's data object, cast to the
            // rectangular type.
            DataObject = dataObject ?? ((SchContainer) this).DataObject as SchDataRectangularGroup;
        }

        public virtual void SetState_XSize(int value)
        {
            DataObject.SetXSize(value);
        }

        public virtual void SetState_YSize(int value)
        {
            DataObject.SetYSize(value);
        }

        public virtual int GetState_XSize()
        {
            return DataObject.GetXSize();
        }

        public virtual int GetState_YSize()
        {
            return DataObject.GetYSize();
        }

        public override bool CanDragWires()
        {
            return true;
        }

        /// <summary>
        /// The location is the top-left corner and Y grows upward: location (10,50) with size 20 by
        /// 30 gives Left 10, Right 30, Top 50, Bottom 20.
        /// </summary>
        public override Basic.TCoordRect GetState_OwnBoundingRectangle()
        {
            var nlLocation = GetState_Location();
            return new Basic.TCoordRect()
            {
                Left = nlLocation.X,
                Right = nlLocation.X + DataObject.GetXSize(),
                Top = nlLocation.Y,
                Bottom = nlLocation.Y - DataObject.GetYSize()
            };
        }
    }
}

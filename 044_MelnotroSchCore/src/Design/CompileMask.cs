/*
 * A rectangular region stored as a Box2 whose Min corner follows Location. MoveBy keeps the width
 * and height and rebuilds the box from the moved Location. Rotate and Mirror first let the base
 * transform Location, then apply the same transform to the old Max corner, and finally normalise
 * the two points back into a min and max.
 */
using System;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Design
{
    public class CompileMask : SchematicObject, IBoundingBox
    {
        private Box2 boundingBox;

        public new RT_SchDataModel.ISchDataCompileMask SchData => base.SchData as RT_SchDataModel.ISchDataCompileMask;

        public CompileMask(Layer2Id id, Box2 boundingBox) : base(id)
        {
            this.boundingBox = boundingBox;
        }

        public CompileMask(CompileMask compileMask) : base(compileMask)
        {
            boundingBox = compileMask.boundingBox;
        }

        public Box2 BoundingBox()
        {
            return boundingBox;
        }

        public override void Accept(ISchObjectVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// The size is taken from the old box before it is rebuilt. For example, a 20×10 box moved
        /// to Location (5,5) becomes (5,5)-(25,15).
        /// </summary>
        public override void MoveBy(int dx, int dy)
        {
            base.MoveBy(dx, dy);
            var width = boundingBox.Max.X - boundingBox.Min.X;
            var height = boundingBox.Max.Y - boundingBox.Min.Y;

            var newCorner = Location.MoveBy(width, height);
            boundingBox = new Box2(Location, newCorner);
        }

        public override void Rotate(Point centerPoint, Rt_Schematic.TRotationBy90 rotation)
        {
            base.Rotate(centerPoint, rotation);

            // rotate corner and set it as bounding box's max
            var corner = CommandUtils.RotatePoint(centerPoint, rotation, boundingBox.Max);
            UpdateLocation(corner);
        }

        public override void Mirror(Point axis)
        {
            base.Mirror(axis);

            // mirror corner and set it as bounding box max
            var corner = CommandUtils.MirrorCoords(axis, boundingBox.Max);
            UpdateLocation(corner);
        }

        /// <summary>
        /// The two points are reordered per axis so that Min stays lower-left. For example, a
        /// Location of (0,10) and a corner of (20,0) give a Location of (0,0) and a box of
        /// (0,0)-(20,10).
        /// </summary>
        private void UpdateLocation(Point corner)
        {
            var minX = Math.Min(Location.X, corner.X);
            var maxX = Math.Max(Location.X, corner.X);
            var minY = Math.Min(Location.Y, corner.Y);
            var maxY = Math.Max(Location.Y, corner.Y);

            Location = new Point(minX, minY);
            boundingBox = new Box2(Location, new Point(maxX, maxY));
        }
    }
}

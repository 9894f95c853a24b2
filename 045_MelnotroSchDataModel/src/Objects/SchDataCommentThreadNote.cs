/*
 * Comment thread note: a graphical object whose corner location shifts with every move, defaults
 * to the rectangle corner constants and is copied only to other notes. UpdateOwner is overridden
 * with an empty body.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;
    using Consts = Rt_Schematic.Consts;

    public class SchDataCommentThreadNote : SchDataGraphicalObject, ISchDataCommentThreadNote
    {
        private TLocation corner;

        public SchDataCommentThreadNote(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public override void CopyFieldsTo(ISchDataObject dataObject)
        {
            base.CopyFieldsTo(dataObject);
            if (dataObject is ISchDataCommentThreadNote note)
            {
                note.SetCorner(this.corner);
            }
        }

        public TLocation GetCorner() => 
            this.corner;

        public override void MoveByXY(int x, int y)
        {
            base.MoveByXY(x, y);
            // Both axes shift by the same offset as the base move; for example, corner (20, 30)
            // moved by (4, 6) becomes (24, 36).
            this.corner.X += x;
            this.corner.Y += y;
        }

        public override void SetDefault(TUnitSystem unit)
        {
            base.SetDefault(unit);
            this.corner.X = Consts.cDefaultRectangleCornerX[unit];
            this.corner.Y = Consts.cDefaultRectangleCornerY[unit];
        }

        public void SetCorner(TLocation value)
        {
            this.corner = value;
        }

        /// <summary>
        /// Empty override: for any list, the note does nothing here and does not run the base
        /// UpdateOwner.
        /// </summary>
        public override void UpdateOwner(ISchDataObjectList list)
        {
        }
    }
}

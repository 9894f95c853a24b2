/*
 * A line object that adds a corner location, a line width and a line style to the base graphical
 * object. Moving, copying and defaults all handle the corner together with the base fields.
 */
using rt_basic;

using RT_SchDataModel;

using Rt_Schematic;

using Melnotro.Sch.DataModel.Preferences;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataLine : SchDataGraphicalObject, ISchDataLine
    {
        private TLocation corner;
        private TLineStyle lineStyle;
        private TSize lineWidth;

        public SchDataLine(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public TLocation GetCorner()
        {
            return this.corner;
        }

        public TLineStyle GetLineStyle()
        {
            return this.lineStyle;
        }

        public TSize GetLineWidth()
        {
            return this.lineWidth;
        }

        public void SetCorner(TLocation value)
        {
            this.corner = value;
        }

        public void SetLineStyle(TLineStyle value)
        {
            this.lineStyle = value;
        }

        public void SetLineWidth(TSize value)
        {
            this.lineWidth = value;
        }

        /// <summary>
        /// The corner is shifted by the same offset as the base position, so the whole line moves
        /// without changing shape. For example, moving by (10,-5) takes a corner at (100,200) to
        /// (110,195).
        /// </summary>
        public override void MoveByXY(int x, int y)
        {
            base.MoveByXY(x, y);
            this.corner.X += x;
            this.corner.Y += y;
        }

        /// <summary>
        /// A target that is not a line gets base fields only. The corner is copied by value along
        /// with width and style.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject dataObject)
        {
            base.CopyFieldsTo(dataObject);
            ISchDataLine line = dataObject as ISchDataLine;
            if (line == null)
            {
                return;
            }
            line.SetCorner(this.corner);
            line.SetLineWidth(this.lineWidth);
            line.SetLineStyle(this.lineStyle);
        }

        /// <summary>
        /// The corner is reset to the origin rather than placed relative to the base location, with
        /// a small, solid line.
        /// </summary>
        public override void SetDefault(TUnitSystem unit)
        {
            base.SetDefault(unit);
            this.corner.X = 0;
            this.corner.Y = 0;
            this.lineWidth = TSize.eSmall;
            this.lineStyle = TLineStyle.eLineStyleSolid;
        }
    }
}

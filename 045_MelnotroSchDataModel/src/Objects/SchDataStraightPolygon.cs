/*
 * Adds a single corner location to a polygon and copies it only to targets that are straight
 * polygons.
 */
using rt_basic;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataStraightPolygon : SchDataPolygon, ISchDataStraightPolygon
    {
        public SchDataStraightPolygon(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            
        }

        public TLocation GetCorner()
        {
            return corner;
        }

        public void SetCorner(TLocation value)
        {
            this.corner = value;
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            // After the base copy, the null-conditional cast skips the corner for any other target
            // type, while the base fields still reach it.
            base.CopyFieldsTo(argDataObject);

            (argDataObject as ISchDataStraightPolygon)?.SetCorner(corner);
        }

        private TLocation corner;
    }
}

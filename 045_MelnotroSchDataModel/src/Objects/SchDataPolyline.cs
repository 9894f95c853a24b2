/*
 * A polygon variant that adds start and end line shapes and a shape size. Its reported location is
 * its first vertex rather than the stored location field. Its defaults replace the polygon's line
 * width and border colour with a small width and the polyline colour.
 */
using RT_SchDataModel;
using Rt_Schematic;
using rt_basic;
using Melnotro.Sch.DataModel.Preferences;
using TSize = Rt_Schematic.TSize;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataPolyline : SchDataPolygon, ISchDataPolyline
    {
        public SchDataPolyline(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
        }

        /// <summary>
        /// Vertices are indexed from 1, so this returns the first point, or a default location when
        /// the list is empty.
        /// </summary>
        public override TLocation GetLocation()
        {
            var vertices = GetVertices();
            if (vertices.Count() <= 0)
            {
                return default(TLocation);
            }
            return vertices.GetLocation(1);
        }

        public TLineShape GetEndLineShape()
        {
            return endLineShape;
        }

        public TSize GetLineShapeSize()
        {
            return lineShapeSize;
        }

        public TLineShape GetStartLineShape()
        {
            return startLineShape;
        }

        public void SetEndLineShape(TLineShape argValue)
        {
            endLineShape = argValue;
        }

        public void SetLineShapeSize(TSize argValue)
        {
            lineShapeSize = argValue;
        }

        public void SetStartLineShape(TLineShape argValue)
        {
            startLineShape = argValue;
        }

        /// <summary>
        /// Line shapes and their size are copied after the polygon fields; a target that is not a
        /// polyline receives only those fields.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            var iSchDataPolyline = argDataObject as ISchDataPolyline;
            if (iSchDataPolyline == null)
            {
                return;
            }
            iSchDataPolyline.SetStartLineShape(startLineShape);
            iSchDataPolyline.SetEndLineShape(endLineShape);
            iSchDataPolyline.SetLineShapeSize(lineShapeSize);
        }

        /// <summary>
        /// The polygon defaults run first, then the large line width is replaced with a small one
        /// and the border colour with the polyline preference. Both ends start with no shape and a
        /// zero shape size.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            startLineShape = TLineShape.eNoLineShape;
            endLineShape = TLineShape.eNoLineShape;
            lineShapeSize = TSize.eZeroSize;
            SetLineWidth(TSize.eSmallSize);
            SetColor(SchDataColorPreferences.Instance.GetPolyline());
        }

        private TLineShape endLineShape;
        private TSize lineShapeSize;
        private TLineShape startLineShape;
    }
}

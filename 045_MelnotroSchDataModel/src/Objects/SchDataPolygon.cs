/*
 * A graphical object described by an ordered vertex list plus fill, transparency, line style and
 * width. The vertices are copied only by CopyAdditionalFieldsTo, so Replicate produces a full copy
 * while CopyFieldsTo alone does not. Moving shifts the inherited location and every vertex, and
 * saving spreads a long vertex list over extra replica objects.
 */
using RT_SchDataModel;
using Rt_Schematic;
using rt_basic;
using TSize = Rt_Schematic.TSize;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataPolygon : SchDataGraphicalObject, ISchDataPolygon
    {
        public SchDataPolygon(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
        }

        public bool GetIsSolid()
        {
            return isSolid;
        }

        public TLineStyle GetLineStyle()
        {
            return lineStyle;
        }

        public TSize GetLineWidth()
        {
            return lineWidth;
        }

        public bool GetTransparent()
        {
            return transparent;
        }

        public ISchDataVertices GetVertices()
        {
            return vertices;
        }

        public void SetIsSolid(bool argValue)
        {
            isSolid = argValue;
        }

        public void SetLineStyle(TLineStyle argValue)
        {
            lineStyle = argValue;
        }

        public void SetLineWidth(TSize argValue)
        {
            lineWidth = argValue;
        }

        public void SetTransparent(bool argValue)
        {
            transparent = argValue;
        }

        /// <summary>
        /// A polygon with fewer than 50 vertices is saved through the base path. A larger one adds
        /// itself directly and then adds replicas flagged to be ignored on load, each filled with
        /// CopyFrom using start indices 50, 99, 148 and so on and a count of 50. For example, 120
        /// vertices produce this object plus two replicas, one starting at 50 and one at 99.
        /// </summary>
        public override void AddToListForSave(ISchDataObjectList argBaseList, ISchDataObjectList argAdditionalList)
        {
            if (vertices.Count() < 50)
            {
                base.AddToListForSave(argBaseList, argAdditionalList);
                return;
            }
            argBaseList.Add(this);
            for (var i = 50; i < vertices.Count(); i += 49)
            {
                var iSchDataPolygon = Replicate() as ISchDataPolygon;
                iSchDataPolygon.SetIgnoreOnLoad(true);
                iSchDataPolygon.GetVertices().CopyFrom(vertices, i, 50);
                argBaseList.Add(iSchDataPolygon);
            }
        }

        /// <summary>
        /// The inherited move of the location and spatial children runs first. Vertices are indexed
        /// from 1 to Count, and each one is read, shifted and stored again with SetLocation.
        /// </summary>
        public override void MoveByXY(int argX, int argY)
        {
            base.MoveByXY(argX, argY);
            for (var i = 1; i <= vertices.Count(); i++)
            {
                var location = vertices.GetLocation(i);
                location.X += argX;
                location.Y += argY;
                vertices.SetLocation(i, location);
            }
        }

        /// <summary>
        /// Vertices are not copied here; CopyAdditionalFieldsTo carries them.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            var iSchDataPolygon = argDataObject as ISchDataPolygon;
            if (iSchDataPolygon == null)
            {
                return;
            }
            iSchDataPolygon.SetIsSolid(isSolid);
            iSchDataPolygon.SetLineStyle(lineStyle);
            iSchDataPolygon.SetLineWidth(lineWidth);
            iSchDataPolygon.SetTransparent(transparent);
        }

        /// <summary>
        /// After the graphical defaults, sets a large solid line, filled and not transparent.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            lineWidth = TSize.eLargeSize;
            lineStyle = TLineStyle.eLineStyleSolid;
            isSolid = true;
            transparent = false;
        }

        public void ReverseVertices()
        {
            vertices.Reverse();
        }

        /// <summary>
        /// After the base bookkeeping copy, replaces the destination's vertex list with this one's
        /// through Assign.
        /// </summary>
        public override void CopyAdditionalFieldsTo(ISchDataObject destination)
        {
            base.CopyAdditionalFieldsTo(destination);
            var iSchDataPolygon = destination as ISchDataPolygon;
            if (iSchDataPolygon == null)
            {
                return;
            }
            iSchDataPolygon.GetVertices().Assign(vertices);
        }

        /// <summary>
        /// Created once with the object and never replaced; only its contents change.
        /// </summary>
        private readonly SchDataVertices vertices = new SchDataVertices();
        private bool isSolid;
        private TLineStyle lineStyle;
        private TSize lineWidth;
        private bool transparent;
    }
}

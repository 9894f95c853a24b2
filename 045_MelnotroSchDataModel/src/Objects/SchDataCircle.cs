/*
 * Circle object that stores its own line width, solid flag, radius and transparency on top of the
 * graphical-object base. SetDefault resets those four fields after the base defaults, and
 * CopyFieldsTo pushes them into another object through the ISchDataCircle setters, so a target of
 * another type receives only the base fields. The setters store values as given, with no range
 * checks.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Interfaces;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;
    using Consts = Rt_Schematic.Consts;

    public class SchDataCircle : SchDataGraphicalObject, ISchDataCircle
    {
        private bool isSolid;
        private TSize lineWidth;
        /// <summary>
        /// Radius in the object's unit system; SetDefault takes it from a per-unit constant table.
        /// </summary>
        private int radius;
        private bool transparent;

        public SchDataCircle(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            // Targets that are not circles are skipped silently after the base copy.
            if (argDataObject is ISchDataCircle circle)
            {
                circle.SetLineWidth(this.lineWidth);
                circle.SetIsSolid(this.isSolid);
                circle.SetRadius(this.radius);
                circle.SetTransparent(this.transparent);
            }
        }

        public bool GetIsSolid() => 
            this.isSolid;

        public TSize GetLineWidth() => 
            this.lineWidth;

        public int GetRadius() => 
            this.radius;

        public bool GetTransparent() => 
            this.transparent;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.lineWidth = (TSize) 1;
            this.isSolid = false;
            this.radius = Consts.cDefaultCircleRadius[argUnit];
            this.transparent = false;
        }

        public void SetIsSolid(bool argValue)
        {
            this.isSolid = argValue;
        }

        public void SetLineWidth(TSize argValue)
        {
            this.lineWidth = argValue;
        }

        public void SetRadius(int argValue)
        {
            this.radius = argValue;
        }

        public void SetTransparent(bool argValue)
        {
            this.transparent = argValue;
        }
    }
}

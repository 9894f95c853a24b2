/*
 * Bezier object that keeps all polygon storage and behaviour from SchDataPolygon and changes only
 * its defaults to a line width of one and the bezier colour from the shared colour preferences.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Preferences;
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;
    using TSize = Rt_Schematic.TSize;

    public class SchDataBezier : SchDataPolygon, ISchDataBezier
    {
        public SchDataBezier(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            // Base defaults run first, so the width and colour set below replace any values the
            // polygon defaults gave them.
            base.SetDefault(argUnit);
            this.SetLineWidth((TSize) 1);
            this.SetColor(SchDataColorPreferences.Instance.GetBezier());
        }
    }
}

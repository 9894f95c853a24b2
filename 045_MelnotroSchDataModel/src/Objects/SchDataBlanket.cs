/*
 * Blanket object: a collapsible straight polygon whose defaults make it an unfilled, transparent
 * outline with line style 1, width 0, and separate border and fill colours from the shared colour
 * preferences.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Preferences;
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;
    using TSize = Rt_Schematic.TSize;

    public class SchDataBlanket : SchDataCollapsiblePolygon, ISchDataBlanket
    {
        public SchDataBlanket(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        /// <summary>
        /// Always reports that a handle is needed, whatever the base polygon would answer.
        /// </summary>
        public override bool HandleNeeded() => 
            true;

        public override void SetDefault(TUnitSystem argUnit)
        {
            // The calls below come after the base defaults so their values replace any the base
            // set for the same properties.
            base.SetDefault(argUnit);
            this.SetIsSolid(false);
            this.SetTransparent(true);
            this.SetLineWidth((TSize) 0);
            this.SetLineStyle((TLineStyle) 1);
            this.SetColor(SchDataColorPreferences.Instance.GetBlanketBorder());
            this.SetAreaColor(SchDataColorPreferences.Instance.GetBlanketFill());
        }
    }
}

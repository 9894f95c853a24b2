/*
 * Compile mask drawn as a collapsible rectangle whose defaults make it transparent, with border
 * and fill colours from the shared colour preferences.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Preferences;
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;

    public class SchDataCompileMask : SchDataCollapsibleRectangle, ISchDataCompileMask
    {
        public SchDataCompileMask(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public override void SetDefault(TUnitSystem argUnit)
        {
            // Inherited defaults, including collapsed set to false, are applied before these
            // overrides.
            base.SetDefault(argUnit);
            this.SetTransparent(true);
            this.SetColor(SchDataColorPreferences.Instance.GetCompileMaskBorder());
            this.SetAreaColor(SchDataColorPreferences.Instance.GetCompileMaskFill());
        }
    }
}

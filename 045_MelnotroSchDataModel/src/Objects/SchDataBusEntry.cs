/*
 * Bus entry modelled as a line that always needs a handle and whose default corner has equal X and
 * Y taken from the unit's bus entry length, drawn in the wire colour.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using Melnotro.Sch.DataModel.Preferences;
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;
    using Consts = Rt_Schematic.Consts;

    public class SchDataBusEntry : SchDataLine, ISchDataBusEntry
    {
        public SchDataBusEntry(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }

        public override bool HandleNeeded() => 
            true;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            TLocation location = new TLocation {
                X = Consts.cBusEntryLength[argUnit]
            };
            // Y copies X, so both coordinates match; for example, a table entry of 10 for the unit
            // gives the corner (10, 10).
            location.Y = location.X;
            this.SetCorner(location);
            this.SetColor(SchDataColorPreferences.Instance.GetWire());
        }
    }
}

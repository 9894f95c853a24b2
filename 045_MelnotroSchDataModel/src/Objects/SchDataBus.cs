/*
 * Bus object with no fields or behaviour of its own; defaults, copying and geometry all come from
 * SchDataWire.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using rt_basic;
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;

    public class SchDataBus : SchDataWire, ISchDataBus
    {
        public SchDataBus(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }
    }
}

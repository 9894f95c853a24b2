/*
 * A parameter subtype with no state of its own; all data and copying come from SchDataParameter.
 */
using RT_SchDataModel;
using Rt_Schematic;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataOpenBusDesignator : SchDataParameter, ISchDataOpenBusDesignator, ISchDataParameter,
        ISchDataComplexText, ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        public SchDataOpenBusDesignator(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }
    }
}

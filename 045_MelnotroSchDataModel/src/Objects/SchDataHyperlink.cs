/*
 * Represents a hyperlink as a label with no added fields or behavior.
 */
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataHyperlink : SchDataLabel, _RT.ISchDataHyperlink
    {
        public SchDataHyperlink(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
        }
        
    }

}

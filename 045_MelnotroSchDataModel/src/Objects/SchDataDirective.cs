/*
 * Graphical object type with no behaviour of its own, passing construction straight to
 * SchDataGraphicalObject.
 */
using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataDirective : SchDataGraphicalObject, ISchDataDirective
    {
        public SchDataDirective(ISch_BasicContainer owner, TObjectId objectId)
            : base(owner, objectId)
        {
        }
    }
}

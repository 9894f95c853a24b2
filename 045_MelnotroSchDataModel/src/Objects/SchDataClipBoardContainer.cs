/*
 * Graphical object type with no fields or overrides of its own; all state and behaviour come from
 * SchDataGraphicalObject.
 */
namespace Melnotro.Sch.DataModel.Objects
{
    using RT_SchDataModel;
    using RT_Serialization;
    using Rt_Schematic;

    public class SchDataClipBoardContainer : SchDataGraphicalObject, ISchDataClipBoardContainer
    {
        public SchDataClipBoardContainer(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
        }
    }
}

/*
 * A collapsible rectangle that reports itself as a compile mask, which drives the inherited popup
 * label. Its factory builds the object and then runs Init before handing it out.
 */
using Autofac;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchCompileMask : SchCollapsibleRectangle, Rt_Schematic.ISch_CompileMask, SCHInterfaces.ICompileMask
    {
        private SchDataCompileMask DataObject { get; }

        protected SchCompileMask(SchDataCompileMask dataObject) : base(dataObject)
        {
            DataObject = dataObject ?? base.DataObject as SchDataCompileMask;
        }

        public static SchCompileMask Create(SchDataCompileMask dataObject)
        {
            var schCompileMask = new SchCompileMask(dataObject);
            // Init runs after the constructor, so all typed data-object fields are already
            // assigned.
            schCompileMask.Init();
            return schCompileMask;
        }

        public override Rt_Schematic.TObjectId GetState_ObjectId()
        {
            return Rt_Schematic.TObjectId.eCompileMask;
        }
    }
}

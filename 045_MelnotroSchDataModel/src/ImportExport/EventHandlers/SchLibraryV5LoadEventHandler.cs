/*
 * Changes the document version 5 load handler's component step for libraries. Each component gets
 * a configurator name if needed, and files with minor version 0 or lower also have their
 * parameters offset to default positions.
 */
using Rt_Basic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.ImportExport.EventHandlers
{
    internal class SchLibraryV5LoadEventHandler : SchDocumentV5LoadEventHandler
    {
        public SchLibraryV5LoadEventHandler(bool provideStatus)
            : base(provideStatus)
        { }

        protected override void ProcessComponent(EngineObjects.SchContainedObject containedObject, int minorVersion)
        {
            if (containedObject is ISchComponent schComponent)
            {
                schComponent.AddConfiguratorNameIfNecessary();
                if (minorVersion < 1)
                {
                    schComponent.OffsetParameters_Default();
                }
            }
        }
    }
}

/*
 * Post-processes a version 5 document after import. On the after-import-document event, every
 * object in the additional list and then the base list, last entry first, is wrapped by the object
 * factory. The wrapper receives an after-import-document-object event, and components are also
 * passed with the document's minor version to the subclass's ProcessComponent. One import event
 * for the version 5 format is created in the constructor and reused for every object.
 */
using RT_SchDataModel;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Events;
using Melnotro.Sch.DataModel.FileFormats;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.ImportExport.EventHandlers
{
    /// <summary>
    /// Represents <see cref="IDataModelEventHandler"/> implementation which
    /// processes document data objects after a version 5 document is loaded.
    /// </summary>
    internal abstract class SchDocumentV5LoadEventHandler : SchDataModelEventHandlerBase
    {
        private readonly ISchDataEvent importEvent;

        public SchDocumentV5LoadEventHandler(bool provideStatus) : base(provideStatus)
        {
            importEvent = new SchDataImportExportEvent(RT_SchDataModel.TFileFormatVersion.efvSchV5);
        }

        public override bool HandleEvent(int argCode, ISchDataEvent argEvent)
        {
            return argEvent != null && argCode == (int)TSchDataModelEvents.sm_AfterImportDocument && HandleAfterImportDocumentEvent(argEvent);
        }

        private bool HandleAfterImportDocumentEvent(ISchDataEvent argEvent)
        {
            RT_SchDataModel.ISchDataAfterImportDocumentEvent afterImportDocumentEvent = argEvent as RT_SchDataModel.ISchDataAfterImportDocumentEvent;
            if (afterImportDocumentEvent != null)
            {
                int minorVersion = afterImportDocumentEvent.GetDocument().GetMinorVersion();
                // The unit system comes from the global settings default, not from the document.
                TUnitSystem documentUnitSystem = Melnotro.Sch.Base.Utils.IoCProvider.Resolve<Melnotro.Sch.Base.Settings.IGlobalSettings>().GetDefaultUnitSystem();
                ProcessDataObjectList(afterImportDocumentEvent.GetAdditionalDataObjectList(), minorVersion, documentUnitSystem);
                ProcessDataObjectList(afterImportDocumentEvent.GetBaseDataObjectList(), minorVersion, documentUnitSystem);
                return true;
            }
            return false;
        }

        private void ProcessDataObjectList(ISchDataObjectList dataObjectList, int minorVersion, TUnitSystem unitSystem)
        {
            if (dataObjectList != null)
            {
                for (int index = dataObjectList.Count() - 1; index >= 0; index--)
                {
                    ISchDataObject dataObject = dataObjectList.Get(index);
                    ProcessDataObject(dataObject, minorVersion, unitSystem);
                }
            }
        }

        /// <summary>
        /// Null entries are skipped. The cast requires the factory to return a SchContainedObject,
        /// and any other type throws. The object event is sent only when the wrapper is an
        /// ISchDataObjectOwner. ProcessComponent runs after that event and only for objects whose
        /// id is the component id.
        /// </summary>
        private void ProcessDataObject(ISchDataObject dataObject, int minorVersion, TUnitSystem unitSystem)
        {
            if (dataObject == null)
            {
                return;
            }
            SchContainedObject containedObject = (SchContainedObject) ObjectsFactory.Instance.CreateObjectByDataObject(dataObject, unitSystem);
            (containedObject as ISchDataObjectOwner)?.HandleEvent((int) TSchDataModelEvents.sm_AfterImportDocumentObject, importEvent);
            TObjectId objectID = dataObject.GetObjectID();
            if (objectID == TObjectId.eSchComponent)
            {
                ProcessComponent(containedObject, minorVersion);
            }
        }

        protected abstract void ProcessComponent(SchContainedObject containedObject, int minorVersion);
    }
}

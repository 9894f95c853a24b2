/*
 * Reacts only to the after-import-document event. It walks the additional list and then the base
 * list, last entry first, and sets the owner of every non-null object to null. Every other event
 * code, and an event that is not an after-import-document event, returns false. The status methods
 * do nothing.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.ImportExport.EventHandlers
{
    /// <summary>
    /// Represents single usage <see cref="IDataModelEventHandler"/> implementation which
    /// is used to detach document data objects from document after load.
    /// </summary>
    public class SchDocumentDetachLoadEventHandler : RT_SchDataModel.IDataModelEventHandler
    {
        #region IDataModelEventHandler Implementation.
        public bool HandleEvent(int code, ISchDataEvent ev)
        {
            return ev != null && code == (int)TSchDataModelEvents.sm_AfterImportDocument && HandleAfterImportDocumentEvent(ev);
        }

        private bool HandleAfterImportDocumentEvent(ISchDataEvent ev)
        {
            ISchDataAfterImportDocumentEvent afterImportDocumentEvent = ev as ISchDataAfterImportDocumentEvent;
            if (afterImportDocumentEvent != null)
            {
                ProcessDataObjectList(afterImportDocumentEvent.GetAdditionalDataObjectList());
                ProcessDataObjectList(afterImportDocumentEvent.GetBaseDataObjectList());
                return true;
            }
            return false;
        }

        private void ProcessDataObjectList(ISchDataObjectList dataObjectList)
        {
            if (dataObjectList != null)
            {
                for (int index = dataObjectList.Count() - 1; index >= 0; index--)
                {
                    ISchDataObject dataObject = dataObjectList.Get(index);
                    dataObject?.SetOwner(null);
                }
            }
        }

        public void InitializeStatus(string info, int totalCount)
        {
        }

        public void UpdateStatus(int increment)
        {
        }

        public void FinalizeStatus()
        {
        }
        #endregion
    }
}

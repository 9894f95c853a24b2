using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.ImportExport.EventHandlers
{
    /// <summary>
    /// Represents <see cref="IDataModelEventHandler"/> empty implementation which
    /// handles no events during document load.
    /// </summary>
    public class SchDocumentEmptyLoadEventHandler : RT_SchDataModel.IDataModelEventHandler
    {
        #region IDataModelEventHandler Members
        /// <summary>
        /// Returning false reports every event as unsupported.
        /// </summary>
        public bool HandleEvent(int code, ISchDataEvent ev)
        {
            return false;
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

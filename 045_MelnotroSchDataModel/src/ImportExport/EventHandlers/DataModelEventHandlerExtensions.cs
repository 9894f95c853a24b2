using RT_SchDataModel;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Events;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.ImportExport.EventHandlers
{
    /// <summary>
    /// Helper class which is used for detection of event handler's event support
    /// </summary>
    public static class DataModelEventHandlerExtensions
    {
        /// <summary>
        /// Shared sample event used only to probe handlers; a handler that modifies it affects
        /// every later probe.
        /// </summary>
        private static readonly SchDataAfterImportDocumentEvent AfterImportDocumentEvent = new SchDataAfterImportDocumentEvent(new SchDataSheet(null, TObjectId.eSheet), new SchDataObjectList(), new SchDataObjectList());

        /// <summary>
        /// Checks is the <see cref="IDataModelEventHandler"/> supports an event of type <see cref="SchDataAfterImportDocumentEvent"/> 
        /// which is sent after the document is loaded from the file
        /// </summary>
        /// <param name="eventHandler">Event handler for check</param>
        /// <returns>
        /// <c>true</c> if event is supported, <c>false</c> - otherwise
        /// </returns>
        public static bool SupportsAfterImportDocumentEvent(this IDataModelEventHandler eventHandler)
        {
            // Support is detected by actually sending the event, so the handler runs its
            // processing on the sample sheet.
            return eventHandler.HandleEvent((int)TSchDataModelEvents.sm_AfterImportDocument, AfterImportDocumentEvent);
        }

    }
}

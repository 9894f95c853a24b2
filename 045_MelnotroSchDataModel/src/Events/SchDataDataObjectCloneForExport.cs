/*
 * Event payload for cloning a data object on export. The source is fixed at construction, and a
 * handler supplies the destination through SetDestinationDataObject; until then the destination is
 * null.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataDataObjectCloneForExport : SchDataEvent, ISchDataDataObjectCloneForExportEvent
	{
		private ISchDataObject destinationDataObject;
        private ISchDataObject sourceDataObject;

        public SchDataDataObjectCloneForExport(ISchDataObject sourceDataObject) => this.sourceDataObject = sourceDataObject;

	    public ISchDataObject GetDestinationDataObject() => destinationDataObject;

	    public ISchDataObject GetSourceDataObject() => sourceDataObject;

	    public void SetDestinationDataObject(ISchDataObject argValue) => destinationDataObject = argValue;
	}
}

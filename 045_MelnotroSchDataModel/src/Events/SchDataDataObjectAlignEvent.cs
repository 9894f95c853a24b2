/*
 * Event payload pairing a data object with the data object that owns it; both are fixed at
 * construction and exposed read-only.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataDataObjectAlignEvent : SchDataEvent, ISchDataDataObjectAlignEvent
	{
		private ISchDataObject dataObject;
		private ISchDataObject dataObjectOwner;

		public SchDataDataObjectAlignEvent(ISchDataObject dataObject, ISchDataObject dataObjectOwner)
        {
			this.dataObject = dataObject;
			this.dataObjectOwner = dataObjectOwner;
		}

	    public ISchDataObject GetDataObject() => dataObject;

	    public ISchDataObject GetDataObjectOwner() => dataObjectOwner;
	}
}

/*
 * Event payload naming a data object being destroyed. The object can be replaced through the
 * public setter or the internal Update, so code in the same assembly can reuse one instance.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataDataObjectDestroyingEvent : SchDataEvent, ISchDataDataObjectDestroyingEvent
	{
		private ISchDataObject dataObject;

		public SchDataDataObjectDestroyingEvent(ISchDataObject dataObject) => this.dataObject = dataObject;

	    public ISchDataObject GetDataObject() => dataObject;

	    public void SetDataObject(ISchDataObject argValue) => dataObject = argValue;

	    internal void Update(ISchDataObject dataObject) => this.dataObject = dataObject;
	}
}

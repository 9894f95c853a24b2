/*
 * Event payload pairing a component object list with its document; both are fixed at construction
 * and returned unchanged by the getters.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataUpdateComponentListEvent : SchDataEvent, ISchDataUpdateComponentListEvent
	{
		private ISchDataObjectList componentList;
		private ISchDataDocument document;

		public SchDataUpdateComponentListEvent(ISchDataObjectList componentList, ISchDataDocument document)
        {
			this.componentList = componentList;
			this.document = document;
		}

	    public ISchDataObjectList GetComponentList() => componentList;

	    public ISchDataDocument GetDocument() => document;
	}
}

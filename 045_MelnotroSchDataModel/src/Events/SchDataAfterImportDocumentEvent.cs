/*
 * Event payload for the step after a document import, holding the document and its base and
 * additional object lists. The V5 load handler reads the minor version from the document and walks
 * both lists.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataAfterImportDocumentEvent : SchDataEvent, ISchDataAfterImportDocumentEvent
	{
		private ISchDataObjectList additionalDataObjectList;
		private ISchDataObjectList baseDataObjectList;
		private ISchDataDocument document;

		/// <summary>
		/// The constructor takes the base list before the additional one, the reverse of the order
		/// the V5 handler processes them.
		/// </summary>
		public SchDataAfterImportDocumentEvent(ISchDataDocument document, ISchDataObjectList baseDataObjectList, ISchDataObjectList additionalDataObjectList)
        {
			this.document = document;
			this.baseDataObjectList = baseDataObjectList;
			this.additionalDataObjectList = additionalDataObjectList;
		}

	    public ISchDataObjectList GetAdditionalDataObjectList() => additionalDataObjectList;

	    public ISchDataObjectList GetBaseDataObjectList() => baseDataObjectList;

	    public ISchDataDocument GetDocument() => document;
	}
}

/*
 * Event payload carrying only a file format version. The V5 load handler sends one with _V5, and
 * the internal Update lets an instance be reused.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataImportExportEvent : SchDataEvent, ISchDataImportExportEvent
	{
		private TFileFormatVersion version;

		public SchDataImportExportEvent(TFileFormatVersion version) => this.version = version;

	    public TFileFormatVersion GetVersion() => version;

	    internal void Update(TFileFormatVersion version) => this.version = version;
	}
}

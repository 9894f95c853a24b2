/*
 * Event payload carrying one data object along with the unit system and minor version it is
 * imported or exported with. Only the data object can be replaced afterwards; the unit system and
 * minor version stay as constructed.
 */
using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataDataObjectImportExportEvent : SchDataEvent, ISchDataDataObjectImportExportEvent
	{
		private ISchDataObject dataObject;
		private int minorVersion;
		private TUnitSystem unitSystem;

		public SchDataDataObjectImportExportEvent(ISchDataObject dataObject, TUnitSystem unitSystem, int minorVersion)
		{
			this.dataObject = dataObject;
			this.unitSystem = unitSystem;
			this.minorVersion = minorVersion;
		}

		public ISchDataObject GetDataObject() => dataObject;

		public TUnitSystem GetUnitSystem() => unitSystem;

		public int GetMinorVersion() => minorVersion;

		public void SetDataObject(ISchDataObject argValue) => dataObject = argValue;
	}
}

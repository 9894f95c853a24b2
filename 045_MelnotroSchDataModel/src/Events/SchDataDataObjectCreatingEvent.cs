/*
 * Event payload describing a data object about to be created from a binary record code and a unit
 * system. The data object is null unless passed in, and a handler can set it.
 */
using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataDataObjectCreatingEvent : SchDataEvent, ISchDataDataObjectCreatingEvent
	{
		private int binCode;
		private ISchDataObject dataObject;
		private TUnitSystem unitSystem;

		public SchDataDataObjectCreatingEvent(int binCode, TUnitSystem unitSystem, ISchDataObject dataObject = null)
        {
			this.binCode = binCode;
			this.unitSystem = unitSystem;
			this.dataObject = dataObject;
		}

	    public int GetBinCode() => binCode;

	    public ISchDataObject GetDataObject() => dataObject;

	    public TUnitSystem GetUnitSystem() => unitSystem;

	    public void SetDataObject(ISchDataObject argValue) => dataObject = argValue;

	    /// <summary>
	    /// Overwrites all three fields, so one instance can be reused for the next object; omitting
	    /// dataObject resets it to null.
	    /// </summary>
	    public void Update(int binCode, TUnitSystem unitSystem, ISchDataObject dataObject = null)
	    {
		    this.binCode = binCode;
		    this.unitSystem = unitSystem;
		    this.dataObject = dataObject;
	    }
    }
}

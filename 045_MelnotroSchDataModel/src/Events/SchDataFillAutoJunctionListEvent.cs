/*
 * Event payload for a sheet whose vertex list starts as a new empty collection for handlers to
 * fill; the list reference itself is never replaced.
 */
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataFillAutoJunctionListEvent : SchDataEvent, ISchDataFillAutoJunctionListEvent
	{
        private ISchDataVertices list;

        private ISchDataSheet sheetObject;

		public SchDataFillAutoJunctionListEvent(ISchDataSheet sheetObject)
        {
			this.sheetObject = sheetObject;
			list = new SchDataVertices();
		}

	    public ISchDataVertices GetList() => list;

	    public ISchDataSheet GetSheetObject() => sheetObject;
	}
}

/*
 * Empty base for the concrete data events, supplying the ISchDataEvent interface.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events
{
    public class SchDataEvent : ISchDataEvent
	{
	}
}

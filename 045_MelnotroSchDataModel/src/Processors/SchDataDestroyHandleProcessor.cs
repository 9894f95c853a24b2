using NLog;

using Melnotro.Sch.DataModel.Interfaces;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Processors
{
	/// <summary>
	/// Calls DestroyHandle() if the object is not null.
	/// </summary>
	public class SchDataDestroyHandleProcessor : ISchDataObjectProcessor
	{
		/// <summary>
		/// A null object is skipped without error.
		/// </summary>
		public void ProcessObject(ISchDataObject obj, ISchDataObjectFilter filter)
		{
			if (obj == null)
				return;

			obj.DestroyHandle();
		}
	}
}

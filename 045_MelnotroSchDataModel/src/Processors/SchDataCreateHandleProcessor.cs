using NLog;

using Melnotro.Sch.DataModel.Interfaces;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Processors
{
	/// <summary>
	/// Calls CreateHandle() if the object is not null.
	/// </summary>
	public class SchDataCreateHandleProcessor : ISchDataObjectProcessor
	{
		/// <summary>
		/// A null object is skipped without error, so this processor can run over sparse
		/// collections.
		/// </summary>
		public void ProcessObject(ISchDataObject obj, ISchDataObjectFilter filter)
		{
			if (obj == null)
				return;

			obj.CreateHandle();
		}
	}
}

using NLog;

using Melnotro.Sch.DataModel.Interfaces;
using Melnotro.Sch.DataModel.Objects;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Processors
{
	/// <summary>
	/// Sets owner information if the object is not null.
	/// </summary>
	public class SchDataSetOwnerProcessor : ISchDataObjectProcessor
	{
		/// <summary>
		/// The container that takes ownership of each object this processor visits.
		/// </summary>
		private readonly SchDataContainer owner;

		public SchDataSetOwnerProcessor(SchDataContainer owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Null objects are skipped. The filter argument is not used.
		/// </summary>
		public void ProcessObject(ISchDataObject obj, ISchDataObjectFilter filter)
		{
			if (obj == null)
				return;

			owner.SetOwnershipFields(obj);
		}
	}
}

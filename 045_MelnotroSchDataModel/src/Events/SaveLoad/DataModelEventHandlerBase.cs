/*
 * Base for load event handlers that forward progress reporting to an owner handler; the owner may
 * be null, and then the status calls do nothing.
 */
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Events.SaveLoad
{
	public abstract class DataModelEventHandlerBase : IDataModelEventHandler
	{
		private readonly IDataModelEventHandler owner;

		private int divider;

		public abstract bool HandleEvent(int argCode, ISchDataEvent argEvent);

		protected DataModelEventHandlerBase(IDataModelEventHandler owner) => this.owner = owner;

		protected IDataModelEventHandler GetOwner() => owner;

		public void InitializeStatus(string argInfo, int argTotalCount)
		{
			// The owner is told a tenth of the total, with the divider kept at least 1. A total of
			// 250 gives 25, so the owner is told 10. A total of 7 gives 0, raised to 1, so the
			// owner is told 7.
			divider = argTotalCount / 10;
			if (divider == 0)
			{
				divider = 1;
			}
			owner?.InitializeStatus(argInfo, argTotalCount / divider);
		}

		public void UpdateStatus(int argIncrement)
		{
		}

		public void FinalizeStatus() => owner?.FinalizeStatus();
	}
}

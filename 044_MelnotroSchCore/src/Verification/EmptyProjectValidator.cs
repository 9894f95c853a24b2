using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Verification;

namespace Melnotro.Sch.Core.Verification
{
	/// <summary>
	/// Does nothing, can be used when production build is started 
	/// </summary>
	public class EmptyProjectValidator : IProjectValidator
	{
		/// <inheritdoc/>
		public void Start(ProjectData project, ICompiledData compiledData, IViolationManager violationManager)
		{
		}

		/// <inheritdoc/>
		public void StartIfNeeded(ProjectData project, ICompiledData compiledData, IViolationManager violationManager)
		{
		}

		/// <inheritdoc/>
		public void StartLongRunning(ProjectData project, ICompiledData compiledData, IViolationManager violationManager)
		{
		}
	}
}

using Autofac;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	[Lifetime(Lifetime.InstancePerLifetimeScope, LifetimeScope.Local)]
	internal class RunnerVariantTestFunctionSkipper : VariantTestFunctionSkipper
	{
		private readonly IVariantAwareProjectStateService m_projectStateService;

		/// <summary>
		/// The base receives the preamble current at construction, but each skip check re-reads it
		/// so a later variant switch is honoured.
		/// </summary>
		public RunnerVariantTestFunctionSkipper(IVariantAwareProjectStateService projectStateService) : base(projectStateService.GetPreamble())
		{
			m_projectStateService = projectStateService;
		}

		public override bool ShouldSkipFunction(RunnerTestFunction function, out string reason)
		{
			// Asks the state service on every call, so the variant preamble is used while a
			// variant is open and the root one otherwise.
			return ShouldSkipFunctionCore(m_projectStateService.GetPreamble(), function, out reason);
		}
	}
}

/*
 * Adapts a runner test group to the currently selected variant, or to the root project's preamble
 * when no variant state is loaded.
 */
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Variants;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
	[Lifetime(Lifetime.ApplicationSingleton)]
	public class ModifyRunnerGroupForVariants
	{
		private readonly IVariantProjectManager m_manager;
		private readonly IProjectState m_rootProjectState;

		public ModifyRunnerGroupForVariants(IProjectState rootProjectState, IVariantProjectManager manager)
		{
			m_manager = manager;
			m_rootProjectState = rootProjectState;
		}
		
		public RunnerTestGroup Modify(RunnerTestGroup? group)
		{
			// Both null and the Null group map to RunnerTestGroup.Null, so callers only need to
			// test for that one value.
			if (group is null || group == RunnerTestGroup.Null)
				return RunnerTestGroup.Null;
			
			var modifier = CreateModifier();
			return modifier.ModifyForCurrentVariant(group);
		}
		
		/// <summary>
		/// A new modifier is built on every call, so it uses the variant selected at that moment.
		/// </summary>
		private VariantRunnerGroupModifier CreateModifier()
		{
			if (m_manager.VariantState == null)
			{
				return VariantRunnerGroupModifier.ForRoot(m_rootProjectState.Preamble);
			}


			return new VariantRunnerGroupModifier(m_manager.VariantState.Preamble, m_manager.CurrentVariantName);
		}
	}
}

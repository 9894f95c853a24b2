using Autofac;
using MELMELIA.DI;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	/// <summary>
	/// Opens a project scope beside the open project's for a second project state (a variant of
	/// it): the scope resolves that state as its IProjectState, so the project's services resolve
	/// against it. The state is set before Open and cleared after Close.
	/// </summary>
	public abstract class SecondProjectScopeManager : ScopeManager
	{
		protected IProjectState m_secondProjectState;

		protected SecondProjectScopeManager(ILifetimeScope parentScope) : base(parentScope)
		{
			Tag = LifetimeScope.Project;
		}

		public void SetProjectState(IProjectState projectState)
		{
			m_secondProjectState = projectState;
		}

		public void ClearProjectState()
		{
			m_secondProjectState = null;
		}

		protected override void ConfigureScope(ContainerBuilder builder)
		{
			base.ConfigureScope(builder);
			// The state's owner disposes it when the second project closes.
			builder.RegisterInstance(m_secondProjectState).As<IProjectState>().ExternallyOwned();
			AdditionalBuilderChanges(builder);
		}

		/// <summary>Registrations the second project's scope makes on top of its state.</summary>
		protected virtual void AdditionalBuilderChanges(ContainerBuilder builder)
		{
		}
	}
}

using Autofac;
using System;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	/// <summary>
	/// Every getter falls back to the root project state when no variant is open, so callers need
	/// not know whether a variant is active.
	/// </summary>
	[Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Application)]
	class VariantAwareProjectStateService : IVariantAwareProjectStateService
	{
		private readonly IProjectState m_rootProjectState;
		private readonly IVariantProjectManager m_manager;

		/// <summary>
		/// Subscriptions pass straight to the manager, so handlers fire whenever a variant is
		/// opened or closed.
		/// </summary>
		public event EventHandler ProjectStateChanged
		{
			add { m_manager.VariantChanged += value; }
			remove { m_manager.VariantChanged -= value; }
		}

		public VariantAwareProjectStateService(IProjectState rootProjectState, IVariantProjectManager manager)
		{
			m_rootProjectState = rootProjectState;
			m_manager = manager;
		}

		public IProjectState GetState()
		{
			return m_manager.VariantState ?? m_rootProjectState;
		}

		public XJEEngine GetEngine()
		{
			return m_manager.VariantState?.Engine ?? m_rootProjectState.Engine;
		}
		
		public Project GetPreamble()
		{
			return m_manager.VariantState?.Preamble ?? m_rootProjectState.Preamble;
		}

		public IProject GetIProject()
		{
			return GetPreamble();
		}

		public MelmeliaProject GetDeveloperProject()
		{
			return m_manager.VariantState?.DeveloperProject ?? m_rootProjectState.DeveloperProject;
		}
	}
}

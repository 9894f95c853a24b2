using Autofac;
using System;
using System.Linq;
using MELMELIA.AppsCommon.PresentationLayer.Variants;
using MELMELIA.Controls;
using MELMELIA.DI;
using MELMELIA.XJEase;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
	[Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Application)]
	public class VariantProjectScopeManager : SecondProjectScopeManager
	{
		private readonly IProjectState m_rootProjectState;
		private readonly Func<PresentationLayer.IViewItemsStateController> m_rootViewItemsControllerFactory;

		public string CurrentVariantName { get; set; }

		public VariantProjectScopeManager(ILifetimeScope parentScope, IProjectState rootProjectState,
			Func<PresentationLayer.IViewItemsStateController> viewItemsControllerFactory) : base(parentScope)
		{
			m_rootProjectState = rootProjectState;
			m_rootViewItemsControllerFactory = viewItemsControllerFactory;
		}

		/// <summary>
		/// Fails fast when no variant is open instead of resolving from a closed scope.
		/// </summary>
		public void ResolveCollection(ScopeCollection collection)
		{
			if (!IsOpen)
			{
				throw new InvalidOperationException("Cannot resolve collection from closed scope.");
			}
			Resolve(collection);
		}

		protected override void AdditionalBuilderChanges(ContainerBuilder builder)
		{
			// Each variant scope uses a null pack file data object instead of the root's.
			builder.Register(c => new NullPackFileData()).As<IPackFileData>()
				.InstancePerMatchingLifetimeScope(LifetimeScope.Application);

			// Provide per-variant banner display settings
			builder.Register(_ => BannerDisplaySettings.CreateForVariantProject(m_secondProjectState, CurrentVariantName))
				.As<IBannerDisplaySettings>();

			// Toolbar items combine the root view controller, built fresh from the factory, with
			// the one resolved from the variant scope.
			builder.Register(c => CreateVariantsViewItems(c.Resolve<PresentationLayer.IViewItemsStateController>()))
				.As<IViewToolStripItems>();
		}

		private IViewToolStripItems CreateVariantsViewItems(PresentationLayer.IViewItemsStateController variantViewItemsController)
		{
			return new VariantsViewToolStripItems(m_rootProjectState, m_rootViewItemsControllerFactory(), variantViewItemsController, this);
		}
	}
}

/*
 * Creates a fresh SharedFilesVisitor for one copy. A CopyDestinationHelper built from the project
 * state and destination config feeds a ProjectFileCopier that also honours config.CopyXJEase, and
 * the visitor queries that copier.
 */
using Autofac;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	interface ISharedFilesVisitorFactory
	{
		ISharedFilesVisitor Create(IProjectState projectState, CopyDestinationConfig config);
	}

	[Lifetime(Lifetime.InstancePerDependency)]
	class SharedFilesVisitorFactory : ISharedFilesVisitorFactory
	{
		public ISharedFilesVisitor Create(IProjectState projectState, CopyDestinationConfig config)
		{
			var copyDestHelper = new CopyDestinationHelper(projectState, config);

			var copier = new ProjectFileCopier(copyDestHelper, config.CopyXJEase);

			return new SharedFilesVisitor(projectState, copier);
		}
	}
}

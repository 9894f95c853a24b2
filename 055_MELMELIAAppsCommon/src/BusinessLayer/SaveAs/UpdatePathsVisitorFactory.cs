/*
 * Creates UpdatePathsVisitor instances bound to the project's original IO context, which is read
 * once at construction. Each call pairs that context with the destination context in a new
 * ProjectFilePathUpdater and hands over the copy results map.
 */
using Autofac;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
	[Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
	class UpdatePathsVisitorFactory
	{
		private readonly RootIoContext m_originalIoContext;

		public UpdatePathsVisitorFactory(IProjectState projectState)
		{
			m_originalIoContext = projectState.ProjectIo;
		}

		public UpdatePathsVisitor Create(IIoContext copyToIoContext,
			System.Collections.Generic.IReadOnlyDictionary<string, string> copyResults)
		{
			var fileUpdater = new ProjectFilePathUpdater(m_originalIoContext, copyToIoContext);

			return new UpdatePathsVisitor(m_originalIoContext, fileUpdater, copyResults);
		}
	}
}

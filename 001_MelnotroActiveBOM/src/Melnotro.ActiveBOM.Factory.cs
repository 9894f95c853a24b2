/*
 * Hands out Active BOM managers from one shared, lazily built factory: each request wraps a new
 * BomRepository, for the project and optionally a PCB document, in a new ActiveBomManager.
 */
namespace Melnotro.ActiveBOM
{
    using System;
    using Melnotro.BOM.Repository;
    using RT_Workspace;

    public sealed class ActiveBomManagerFactory : IActiveBomManagerFactory
    {
        /// <summary>
        /// Lazy builds the factory on first Instance access, and its default mode makes that
        /// creation thread-safe.
        /// </summary>
        private static readonly Lazy<IActiveBomManagerFactory> instance =
            new Lazy<IActiveBomManagerFactory>(() => new ActiveBomManagerFactory());

        private ActiveBomManagerFactory()
        {
        }

        public static IActiveBomManagerFactory Instance => instance.Value;

        IActiveBomManager IActiveBomManagerFactory.GetManagerForProject(IProject project)
        {
            return this.GetManager(project);
        }

        IActiveBomManager IActiveBomManagerFactory.GetManagerForProjectPcb(IProject project, IDocument pcbDocument)
        {
            return this.GetManager(project, pcbDocument);
        }

        /// <summary>
        /// The project-only path leaves pcbDocument null when it builds the repository.
        /// </summary>
        private IActiveBomManager GetManager(IProject project, IDocument pcbDocument = null)
        {
            return this.GetManager(new BomRepository(project, pcbDocument));
        }

        private IActiveBomManager GetManager(IBomRepository repository)
        {
            return new ActiveBomManager(repository);
        }
    }
}

/*
 * Scope manager for per-project services; it is built on the app's parent lifetime scope and
 * tagged as a document scope.
 */
using Autofac;
using MELMELIA.Common.Container;

namespace MELMELIA.Melnotro.BusinessLayer
{
    using MELMELIA.DI;
    [Lifetime(Lifetime.Instance, LifetimeScope.App)]
    class ProjectScopeManager : ScopeManager
    {
        public ProjectScopeManager(ILifetimeScope parentScope) : base(parentScope)
        {
            Tag = LifetimeScope.Document;
        }
    }
}

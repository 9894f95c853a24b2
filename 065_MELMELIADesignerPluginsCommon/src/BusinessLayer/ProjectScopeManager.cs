/*
 * A ScopeManager tagged NcBoardLifetime, the scope that JtagAccessSettings and NetJtagAccessData
 * are registered for.
 */
using MELMELIA.DI;
using Autofac;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    [Lifetime(Lifetime.PerLifetimeScope, LifetimeScope.SessionLifetime)]
    public class ProjectScopeManager : ScopeManager
    {
        public ProjectScopeManager(ILifetimeScope parentScope)
            :base(parentScope)
        {
            Tag = LifetimeScope.NcBoardLifetime;
        }
    }
}

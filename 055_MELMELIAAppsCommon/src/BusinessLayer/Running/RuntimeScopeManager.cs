/*
 * Creates the lifetime scope tagged LifetimeScope.Runtime under the screen scope. Any object
 * queued through QueueRegisterInstance is registered into that scope when it is configured.
 */
using System.Collections.Generic;
using System.Linq;

using Autofac;

using MELMELIA.DI;


namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    [Lifetime(Lifetime.SingleInstance)]
    public class RuntimeScopeManager : ScopeManager
    {
        private readonly List<object> m_registrations = new List<object>();

        public RuntimeScopeManager(ILifetimeScope screenScope) : base(screenScope)
        {
            Tag = LifetimeScope.Runtime;
        }

        public void QueueRegisterInstance(object item)
        {
            m_registrations.Add(item);
        }

        protected override void ConfigureScope(ContainerBuilder builder)
        {
            base.ConfigureScope(builder);
            // Distinct registers each queued object only once. ExternallyOwned stops Autofac
            // disposing the objects when the scope ends, and the queue is not cleared afterwards.
            foreach (var item in m_registrations.Distinct())
            {
                builder.RegisterInstance(item).AsSelf().AsImplementedInterfaces().ExternallyOwned();
            }
        }
    }
}

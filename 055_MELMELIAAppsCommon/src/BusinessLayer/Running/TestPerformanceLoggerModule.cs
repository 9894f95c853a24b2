/*
 * Registers TestPerformanceLogger when a filename argument is given. It then resolves one instance
 * the first time a registration that exposes ITestingController is activated, so the logger
 * subscribes without any other code requesting it.
 */
using System;
using System.Linq;
using Autofac;
using Autofac.Core;

using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    public class TestPerformanceLoggerModule : FeatureModuleBase
    {
        /// <summary>
        /// Set only after a successful registration and cleared on the first activation, so at most
        /// one logger is resolved across all matching registrations.
        /// </summary>
        private bool m_requiresActivation;

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            string csvFile = Arguments.GetValue("filename");
            if (csvFile == null)
            {
                OutputSource.Error.WriteLine("Failed to configure TestPerformanceLogger: missing filename parameter");
                // Without a filename nothing is registered, and no activation hook is attached.
                return;
            }
            builder.RegisterType<TestPerformanceLogger>().WithParameter("csvFile", csvFile).AsSelf().InstancePerDependency();
            m_requiresActivation = true;
        }

        protected override void AttachToComponentRegistration(IComponentRegistry componentRegistry, IComponentRegistration registration)
        {
            if (this.m_requiresActivation)
            {
                if (registration.Services.OfType<TypedService>().Any(s => s.ServiceType == typeof(ITestingController)))
                {
                    // Declared before it is assigned so that the handler can unsubscribe itself by
                    // name.
                    EventHandler<global::Autofac.Core.ActivatedEventArgs<object>> registrationActivated = null;
                    registrationActivated = (sender, e) =>
                    {
                        if (!m_requiresActivation)
                            return;
                        m_requiresActivation = false;
                        registration.Activated -= registrationActivated;

                        e.Context.Resolve<TestPerformanceLogger>();
                    };
                    registration.Activated += registrationActivated;
                }
            }
        }
    }
}

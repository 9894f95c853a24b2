/*
 * Autofac module that registers this assembly's types and MessageBoxManager, then wires the UI
 * invoker to the main form once that form is created.
 */
using System.Linq;
using Autofac;
using Autofac.Core;
using MELMELIA.Controls.MsgBox;
using MELMELIA.Controls.Threading;
using MELMELIA.DI;
using MELMELIA.Settings;

namespace MELMELIA.Controls
{
    public class ControlsModule( FolderId applicationFolderId ) : Module
    {
        private readonly FolderId m_applicationFolderId = applicationFolderId;

        protected override void Load( ContainerBuilder builder )
        {
            base.Load( builder );
            builder.RegisterAssembly( this );

            builder.RegisterType<MessageBoxManager>()
               .AsImplementedInterfaces()
               .ApplyLifetime()
               .ApplySettingsFolderId( m_applicationFolderId );
        }

        protected override void AttachToComponentRegistration(
            IComponentRegistry componentRegistry,
            IComponentRegistration registration )
        {
            base.AttachToComponentRegistration( componentRegistry, registration );
            // Runs for each registration, and only those offering IMainForm get an Activated
            // handler. That handler passes the new instance to SetupFromMainForm when the resolved
            // IUiInvoker is a UiInvoker and the instance is a Form; otherwise it does nothing.
            if( registration.Services.OfType<TypedService>().Any( s => s.ServiceType == typeof( IMainForm ) ) )
            {
                registration.Activated += ( _, e ) => {
                    if( e.Context.Resolve<IUiInvoker>() is UiInvoker invoker && e.Instance is System.Windows.Forms.Form f )
                    {
                        invoker.SetupFromMainForm( f );
                    }
                };
            }
        }
    }
}

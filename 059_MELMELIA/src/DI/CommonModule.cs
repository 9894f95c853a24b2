/*
 * Registers shared services with Autofac: one autowirer per lifetime scope, the application
 * settings store as a single instance, and the system power and folder helpers.
 */
using Autofac;
using MELMELIA.Common;
using MELMELIA.Settings;
using MELMELIA.Common.Container;

namespace MELMELIA.DI
{
  public class CommonModule : Module
  {
    protected override void Load( ContainerBuilder builder )
    {
      base.Load( builder );


      RegisterAutowirer( builder );

      builder.Register<ISettingsStoreContainer>( _ => AppSettings.Store ).SingleInstance();
      builder.RegisterAndConfigureType<SystemPower>();
      builder.RegisterType<SystemFolders>().AsImplementedInterfaces().SingleInstance();
    }

    /// <summary>
    /// Because it is public and static, it can also be called on any builder without loading this
    /// module.
    /// </summary>
    public static void RegisterAutowirer( ContainerBuilder builder )
    {
      builder.RegisterType<Autowirer>().As<IAutowirer>().InstancePerLifetimeScope();
    }
  }
}

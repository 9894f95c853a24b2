/*
 * Registers the explorer component implementations with Autofac, each keyed by the NCCompType net
 * kind it serves, so a caller can resolve the right IExplorerComponent by flag. Some types carry
 * two keys, such as a net kind and its Free variant. Test, chain and free MCD test nets have no
 * type of their own: lambda registrations reuse an existing component class and hand it a
 * TestExplorerComponent in place of the default ITestExplorerComponent. The two factory classes
 * are registered last.
 */
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Explorer;
using MELMELIA.AppsCommon.BusinessLayer.Explorer.Components;
using MELMELIA.AppsCommon.BusinessLayer.Testers.xjlink;
using MELMELIA.DI;
using MELMELIA.Logic.Collections;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon
{
  using Flags = NCCompType;

  internal class ExplorerComponentModule : Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      base.Load(builder);

      builder.RegisterType<ExplorerComponent>()
             .As<IExplorerComponent>()
             .Keyed<IExplorerComponent>(Flags.Unknown);

      builder.RegisterType<LogicExplorerComponent>()
        .As<IExplorerComponent>()
        .Keyed<IExplorerComponent>(Flags.LogicNet);

      builder.RegisterType<JTAGExplorerComponent>()
             .As<IExplorerComponent>()
             .Keyed<IExplorerComponent>(Flags.JtagNet)
             .Keyed<IExplorerComponent>(Flags.FreeJtagNet);

      builder.RegisterType<McdExplorerComponent>()
             .As<IExplorerComponent>()
             .Keyed<IExplorerComponent>(Flags.MCDNet)
             .Keyed<IExplorerComponent>(Flags.FreeMCDNet);


      builder.RegisterType<PassiveExplorerComponent>()
             .As<IExplorerComponent>()
             .Keyed<IExplorerComponent>(Flags.PassiveNet);                     

      builder.RegisterType<ExternalExplorerComponent>()
             .As<IExplorerComponent>()
             .Keyed<IExplorerComponent>(Flags.External);

      // This is what a plain resolution of ITestExplorerComponent yields, unless a parameter
      // overrides it as in the lambdas below.
      builder.RegisterType<NullTestExplorerComponent>()
            .As<ITestExplorerComponent>();

      // Resolves a plain ExplorerComponent for test nets, keeping the caller's parameters p and
      // appending an ITestExplorerComponent override built from a resolved TestExplorerComponent.
      builder.Register((c, p) =>
        {
          var overrides = new[]
          {
            new TypedParameter(typeof(ITestExplorerComponent), c.Resolve<TestExplorerComponent>())
          };
          return c.Resolve<ExplorerComponent>(p.Concat(overrides));
        }).Keyed<IExplorerComponent>(Flags.TestNet)
       .Keyed<IExplorerComponent>(Flags.FreeTestNet);

      // Chain nets follow the same pattern but build on JTAGExplorerComponent.
      builder.Register((c, p) =>
        {
          var overrides = new[]
          {
            new TypedParameter(typeof (ITestExplorerComponent), c.Resolve<TestExplorerComponent>())
          };
          return c.Resolve<JTAGExplorerComponent>(p.Concat(overrides));
        })
        .Keyed<IExplorerComponent>(Flags.ChainNet)
        .Keyed<IExplorerComponent>(Flags.FreeChainNet);

      // Only FreeMCDTestNet is keyed here, so McdExplorerComponent gets the test component for
      // that one flag.
      builder.Register((c, p) =>
      {
        var overrides = new[]
        {
          new TypedParameter(typeof(ITestExplorerComponent), c.Resolve<TestExplorerComponent>())
        };
        return c.Resolve<McdExplorerComponent>(p.Concat(overrides));
      }).Keyed<IExplorerComponent>(Flags.FreeMCDTestNet);

      // Both factories take their lifetime from ApplyLifetime rather than Autofac's default.
      builder.RegisterType<ExplorerComponentFactory>()
             .AsSelf()
             .ApplyLifetime();

      builder.RegisterType<ExplorerPinFactory>()
             .AsSelf()
             .ApplyLifetime();
    }
  }
}

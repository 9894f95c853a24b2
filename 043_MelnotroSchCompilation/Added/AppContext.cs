using Autofac;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.InterfaceProviders;
using Melnotro.Sch.Core.Verification;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Core;

namespace Melnotro.Sch.Compilation.Compiler
{
    /// <summary>
    /// The compiler's service container: the data model's services, the compilator itself as
    /// exception consumer and change notifier, the dynamic compiler, the compilation controller,
    /// the model types and the project validator.
    /// </summary>
    internal static class AppContext
    {
        public static void Init(SchCompilator compilator)
        {
            var builder = IoCProvider.GetBuilder();
            ModelContext.Init(builder);
            builder.RegisterInstance(compilator).As<ISchCompilatorExt>().As<IUDMModelChangeNotifier>().As<IUnhandledExceptionConsumer>();
            builder.RegisterType<DynamicCompilerChangesWatcher>().As<ISchDynamicCompilatorExt>().SingleInstance();
            builder.RegisterType<CompilerGlobalController>().As<ICompilationController>().SingleInstance();
            builder.RegisterType<ModelTypesProvider>().As<IModelTypesProvider>().SingleInstance();
            builder.Register(c => new ProjectValidator(new ViolationManagerConsumer())).As<IProjectValidator>().SingleInstance();
            IoCProvider.SetContainer(builder.Build());
        }
    }
}

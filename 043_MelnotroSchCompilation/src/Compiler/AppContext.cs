using System.IO;
using Autofac;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.InterfaceProviders;
using Melnotro.Sch.Core.ProjectUtils.DataFile;
using Melnotro.Sch.Core.Verification;
using Melnotro.Sch.DataModel;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Core;

namespace Melnotro.Sch.Compilation.Compiler
{
    /// <summary>
    /// The compiler's service container: the data model's services, the compilator itself as
    /// exception consumer and change notifier, the dynamic compiler, the compilation controller,
    /// the model types, the component libraries, the sheet reader and the project validator.
    /// </summary>
    internal static class AppContext
    {
        public static void Init(SchCompilator compilator)
        {
            var builder = IoCProvider.GetBuilder();
            ModelContext.Init(builder);
            builder.RegisterInstance(compilator).As<ISchCompilatorExt>().As<IUDMModelChangeNotifier>().As<IUnhandledExceptionConsumer>();
            builder.RegisterType<DynamicCompilerChangesWatcher>().As<ISchDynamicCompilatorExt>().SingleInstance().OnActivated(e => e.Instance.Init());
            builder.RegisterType<CompilerGlobalController>().As<ICompilationController>().SingleInstance();
            builder.RegisterType<ModelTypesProvider>().As<IModelTypesProvider>().SingleInstance();
            builder.RegisterType<ComponentServiceProvider>().As<IComponentServiceProvider>().SingleInstance();
            builder.RegisterType<SchematicReaderAsync>().As<ISchematicReader>().SingleInstance();
            // The checks run on the check engine of Melnotro.Sch.Validation.dll where it is installed.
            builder.RegisterType<ProjectValidatorProvider>().As<IProjectValidatorProvider>().SingleInstance();
            builder.Register(c => File.Exists(ProjectValidatorProvider.CheckEnginePath) ? new ProjectValidator(new ViolationManagerConsumer()) : (IProjectValidator)new EmptyProjectValidator())
                .As<IProjectValidator>().SingleInstance();
            IoCProvider.SetContainer(builder.Build());
        }
    }
}

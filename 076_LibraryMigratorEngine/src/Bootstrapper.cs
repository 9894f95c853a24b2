/*
 * Registers the engine's services with the dependency container in one fluent chain. The migrator
 * service, server data provider, migration directory service and parameter value convertor factory
 * are singletons, and the convertor and server parameter factory types are registered without a
 * lifetime argument.
 */
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.Services;
using LibraryMigrator.Infrastructure.InversionOfControl;

namespace LibraryMigrator.Engine
{
    public static class Bootstrapper
    {
        public static void Initialize(DependencyContainer container)
        {
            container
                .Register<ILibraryMigratorService, LibraryMigratorService>(Lifetime.Singleton)
                .Register<IServerDataProvider, ServerDataProvider>(Lifetime.Singleton)

                .Register<Contracts.Interfaces.IMigrationDirectoryService, MigrationDirectoryService>(Lifetime.Singleton)



                .RegisterInstanceFactoryMethodFor<Rt_EDMS.IParameterValueConvertorFactory>(EDP.Utils.CreateEDMS_ParameterValueConvertorFactory(), Lifetime.Singleton)
                .Register<ParameterValueConvertor>()
                .Register<ServerParameterFactory>();
                
        }
    }
}

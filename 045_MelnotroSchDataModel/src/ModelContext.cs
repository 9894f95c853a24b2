/*
 * Fills an Autofac container builder with the schematic data model's services. Global settings are
 * chosen by the process name, and the workspace is registered only outside that process. Server
 * modules come from the DXP client's global object, and the simulation and SI support modules are
 * started on demand. Most registrations are singletons whose factories run on first resolve. The
 * parameterless Init builds the container and hands it to IoCProvider, so it must run before
 * anything resolves from there.
 */
using System;
using System.Diagnostics;

using Melnotro.DotNetSupport;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Sch.Interfaces.Objects;
using Autofac;
using Autofac.Core;
using RT_ClientServerInterface;
using Rt_Schematic;
using RT_Workspace;
using RT_ProductFeatureInterfaces;
using RT_IntegratedLibrary;
using RT_SiSupport;
using Rt_AdvSim;
using SCHInterfaces;
using ISiSupportServerModule = Rt_SiSupport.ISiSupportServerModule;

namespace Melnotro.Sch.DataModel
{
    public static class ModelContext
    {
        public static void Init()
        {
            var builder = Melnotro.Sch.Base.Utils.IoCProvider.GetBuilder();
            Init(builder);
            Melnotro.Sch.Base.Utils.IoCProvider.SetContainer(builder.Build());
        }

        /// <summary>
        /// Use this overload to add these registrations to a builder the caller builds and owns.
        /// </summary>
        public static void Init(ContainerBuilder builder)
        {
            // Inside the matching process only ArkGlobalSettings is registered, so resolving
            // RT_Workspace.IWorkspace there fails unless it is registered elsewhere.
            if (WorksInArkProcess())
                builder.RegisterInstance(new ArkGlobalSettings()).As<IGlobalSettings>();
            else
            {
                // The as cast yields null when the global workspace is not an IWorkspace, and that
                // null is what gets cached.
                builder.Register(m => DXP.GlobalVars.DXPWorkSpace as RT_Workspace.IWorkspace).As<RT_Workspace.IWorkspace>()
                    .SingleInstance();


                builder.RegisterInstance(new AdGlobalSettings()).As<IGlobalSettings>();
            }


            builder.Register(c => new StringSizeCalculator())
                .As<IStringSizeCalculator>().SingleInstance();

            builder
                .Register(c =>
                    DXP.GlobalVars.Client.GetServerModuleByName("SCH"))
                .SingleInstance();

            // These casts rely on the "SCH" module registered above as IServerModule;
            // ResolveOptional yields null when it is absent, and the cast yields null when the
            // module lacks the interface.
            builder.Register(c => c.ResolveOptional<IServerModule>() as IRobotManager)
                .SingleInstance();

            builder.Register(c =>
                    c.ResolveOptional<IServerModule>() as ISch_ServerInterface)
                .SingleInstance();

            // The schematic server's wiring and assistant managers, like its robot manager.
            builder.Register(c => c.ResolveOptional<IServerModule>() as IWirerManager)
                .SingleInstance();

            builder.Register(c => c.ResolveOptional<IServerModule>() as IAssistantManager)
                .SingleInstance();


            // Both managers load lazily on first resolve, then stay cached.
            builder.Register(c => EDP.Utils.LoadModelTypeManager()).SingleInstance();
            builder.Register(c => EDP.Utils.LoadIntegratedLibraryManager()).SingleInstance();

            // If the SIM module cannot be found or started, the singleton is null.
            builder.Register(
                    c => GetOrStartServerModule("SIM") as
                        ISimSupportServerModule)
                .SingleInstance();

            // This depends on the SIM registration above, so a failed start gives null preferences
            // as well.
            builder.Register(c => c.ResolveOptional<ISimSupportServerModule>() as
                    ISimSupportPreferences)
                .SingleInstance();

            builder.Register(
                    c => GetOrStartServerModule("SiSupport") as
                        ISiSupportServerModule)
                .SingleInstance();


            builder.Register(c => new
                SchematicFeatures()).As<ISchematicFeatures>().SingleInstance();

            builder.Register(c => new SystemFeatures()).As<ISystemFeatures>()
                .SingleInstance();

            // RegisterInstance already shares this one object across all resolves.
            builder.RegisterInstance(new DotNetTools()).As<IDotNetTools>();

            builder.Register(c => ComponentUtils.CreateUpdateParameterOptions())
                .As<IUpdateParameterOptions>()
                .SingleInstance();
        }


        /// <summary>
        /// This is a case-insensitive substring match, so a process named "Spark" or "Markup" also
        /// counts as the Ark process.
        /// </summary>
        public static bool WorksInArkProcess()
        {
            return Process.GetCurrentProcess().ProcessName
                       .IndexOf("ark", StringComparison.OrdinalIgnoreCase) !=
                   -1;
        }

        /// <summary>
        /// A lookup that misses leads to one start attempt and a second lookup; null is returned if
        /// StartServer gives false or the module still isn't found.
        /// </summary>
        private static IServerModule GetOrStartServerModule(string serverName)
        {
            var serverModule = DXP.GlobalVars.Client.GetServerModuleByName(serverName);
            if (serverModule == null)
            {
                if (DXP.GlobalVars.Client.StartServer(serverName))
                {
                    serverModule = DXP.GlobalVars.Client.GetServerModuleByName(serverName);
                }
            }

            return serverModule;
        }
    }
}

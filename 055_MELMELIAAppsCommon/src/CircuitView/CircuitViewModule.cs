/*
 * Autofac module that registers one plugin for each of four roles: analyser, explorer, layout and
 * schematic. For each role it registers either the working plugin or its Null counterpart, chosen
 * by a constructor flag, and all flags default to false. Because one of each pair is always
 * registered, every plugin interface can be resolved whatever the flags are. Each registration
 * gives one instance per project lifetime scope.
 */
using Autofac;
using MELMELIA.Common;
using MELMELIA.Controls.Threading;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.CircuitView
{
    public class CircuitViewModule : Module
    {
        private readonly bool m_analyser;
        private readonly bool m_explorer;
        private readonly bool m_layout;
        private readonly bool m_schematic;

        /// <summary>
        /// With no arguments, only the Null plugins are registered.
        /// </summary>
        public CircuitViewModule(bool analyser = false, bool explorer = false, bool layout = false, bool schematic = false)
        {
            m_analyser = analyser;
            m_explorer = explorer;
            m_layout = layout;
            m_schematic = schematic;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            if (m_analyser)
            {
                RegisterCircuitViewProvider<AnalyserPlugin>(builder);
            }
            else
            {
                RegisterCircuitViewProvider<NullAnalyserPlugin>(builder);
            }

            if (m_explorer)
            {
                RegisterCircuitViewProvider<ExplorerPlugin>(builder);
            }
            else
            {
                RegisterCircuitViewProvider<NullExplorerPlugin>(builder);
            }

            if (m_layout)
            {
                RegisterCircuitViewProvider<LayoutPlugin>(builder);
            }
            else
            {
                RegisterCircuitViewProvider<NullLayoutPlugin>(builder);
            }

            if (m_schematic)
            {
                RegisterCircuitViewProvider<SchematicPlugin>(builder);
            }
            else
            {
                RegisterCircuitViewProvider<NullSchematicPlugin>(builder);
            }
        }

        /// <summary>
        /// Registers T under every interface it implements; the returned registration builder is
        /// discarded.
        /// </summary>
        private static void RegisterCircuitViewProvider<T>(ContainerBuilder builder)
        {
            _ = builder.RegisterType<T>()
                       .AsImplementedInterfaces()
                       .InstancePerMatchingLifetimeScope(LifetimeScope.Project);
        }
    }
}

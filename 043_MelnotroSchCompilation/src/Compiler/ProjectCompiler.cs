/*
 * Turns project data into a CompiledData result in one static pass. CreateCompiledData reports
 * compilation progress through DebugAdapter and applies an optional debug delay. It then builds a
 * connection name provider from the project options and a GlobalSignalsCreator, and passes them to
 * BuildCompiledData. That method runs seven processors in a fixed order against one shared
 * CompilationState and sorts the result. The project version is stamped on the result and the
 * elapsed time is logged. When integrity checkers are enabled, the result is checked before it is
 * returned.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Melnotro.Sch.Base.Exceptions;
using Melnotro.Sch.Base.Sheets;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.Compiler.Processors;
using Melnotro.Sch.Compilation.Compiler.Settings;
using Melnotro.Sch.Compilation.Debug;
using Melnotro.Sch.Compilation.Model;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.SignalCreator.ProjectUtils;
using Melnotro.Sch.SignalCreator.Signals;
using Melnotro.Sch.SignalCreator.Utils;
using NLog;

namespace Melnotro.Sch.Compilation.Compiler
{
    public static class ProjectCompiler
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static CompiledData CreateCompiledData(ProjectData projectData, SignalCreator.Project.ProjectStructure projectStructure, SignalCreator.Project.ProjectHierarchies hierarchies, System.Collections.Generic.IReadOnlyList<ProjectVariant> projectVariants, Annotations annotations, ICompilationSettings compilationSettings)
        {
            DebugAdapter.Instance.Access?.ProgressStart(ProgressType.Compilation);
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            // The delay runs before any signal creation, so the whole compilation is pushed back
            // and the stopwatch includes the sleep.
            DebugHandleCompilationDelay(projectData);

            var connectionNameProvider = ConnectionSignalUtils.CreateConnectionNameProvider(projectData.GetOptions());
            var signalsCreator = new GlobalSignalsCreator(projectData, projectStructure, connectionNameProvider, hierarchies);
            var compiledData = BuildCompiledData(projectData, projectStructure, hierarchies, projectVariants, annotations, compilationSettings, signalsCreator);
            // The version is copied only after all processors have run, so processors see the
            // default Version on compiledData.
            compiledData.Version = projectData.Version;
            
            Logger.Info("(V{1}) Compilation completed, ({0:g})", stopwatch.Elapsed, projectData.Version);

            DebugAdapter.Instance.Access?.ProgressEnd(ProgressType.Compilation);
            // Validation runs after the elapsed time is logged and after ProgressEnd, so the
            // integrity check's cost is counted in neither.
            Validate(compiledData, projectData);

            return compiledData;
        }

        /// <summary>
        /// Picks the delay by project kind: a ProjectDataLogical uses the schematic delay and every
        /// other ProjectData uses the project delay. A value of 0 skips both the warning and the
        /// sleep.
        /// </summary>
        private static void DebugHandleCompilationDelay(ProjectData projectData)
        {
            int delayInSeconds;
            string name;
            if (projectData is SignalCreator.Model.ProjectDataLogical)
            {
                delayInSeconds = DebugAdapter.Instance.SchematicCompilationDelay;
                name = "Schematic";
            }
            else
            {
                delayInSeconds = DebugAdapter.Instance.ProjectCompilationDelay;
                name = "Project";
            }

            if (delayInSeconds != 0)
            {
                Logger.Warn("{1} compilation delay: {0} s", delayInSeconds, name);
                // The delay is configured in seconds, so 3 becomes Thread.Sleep(3000), which
                // blocks the calling thread for three seconds.
                Thread.Sleep(1000 * delayInSeconds);
            }
        }

        private static CompiledData BuildCompiledData(ProjectData project, SignalCreator.Project.ProjectStructure projectStructure, SignalCreator.Project.ProjectHierarchies hierarchies, System.Collections.Generic.IReadOnlyList<ProjectVariant> projectVariants, Annotations annotations, ICompilationSettings compilationSettings, SignalsCreator signalsCreator)
        {
            var compiledData = new CompiledData(project, projectStructure, hierarchies, projectVariants, annotations, compilationSettings);
            // Every processor receives this same state instance, so anything an earlier processor
            // records in it is visible to the later ones.
            var state = new CompilationState();

            // The processor order is fixed: reordering these calls changes what each processor
            // finds in compiledData and state when it runs.
            new BusLinksProcessor(signalsCreator, compiledData).Process(state);
            new HarnessLinksProcessor(signalsCreator, compiledData).Process(state);
            new NetLinksProcessor(signalsCreator, compiledData).Process(state);
            new PartsProcessor(signalsCreator, compiledData).Process(state);
            new TraceObjectsProcessor(signalsCreator, compiledData).Process(state);
            new HiddenPinsProcessor(signalsCreator, compiledData).Process(state);
            new HarnessEntriesProcessor(signalsCreator, compiledData).Process(state);

            // Sorting happens once, after every processor has added its signals, pins and objects.
            compiledData.SortSignalsPinsAndObjects();

            return compiledData;
        }

        private static void Validate(CompiledData compiledData, ProjectData projectData)
        {
            if (DebugAdapter.Instance.IntegrityCheckersEnabled)
            {
                var compiledDataChecker = new Layer3IntegrityChecker(projectData.ProjectFilePath, compiledData);
                compiledDataChecker.Check();
            }
        }
    }
}

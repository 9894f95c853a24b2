/*
 * Tracks compilation suspension per project path plus one global entry under "[GLOBAL]", all
 * guarded by a single lock. SuspendCompilation creates a project's SuspendController on first use,
 * and ResumeCompilation requires it to exist. IsSuspended treats a project as suspended when
 * either the global entry or its own entry is suspended. A null or empty path addresses the global
 * entry in Suspend and Resume. Both return whatever the SuspendController reports.
 */
namespace Melnotro.Sch.Compilation.Compiler
{
	using System;
	using System.Collections.Generic;

    using Melnotro.Sch.Interfaces.Compilation;
    using NLog;
    using Melnotro.Sch.Compilation.Utils;

    public class CompilerGlobalController : ICompilationController
	{
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// default controller key
		/// used when none compiler controller is providing
		/// </summary>
        private const string GlobalControllerName = "[GLOBAL]";

        /// <summary>
        /// Passed to every SuspendController created, including the global one.
        /// </summary>
        private readonly bool firstResumeSucceed;

        /// <summary>
        /// Seeded with the global entry in the constructor; IsSuspended indexes that entry
        /// directly.
        /// </summary>
        private readonly Dictionary<string, SuspendController> controllers = new Dictionary<string, SuspendController>();

        private readonly object suspendCompilationSync = new object();

        public CompilerGlobalController(bool firstResumeSucceed = false)
        {
            this.firstResumeSucceed = firstResumeSucceed;
            this.controllers.Add(GlobalControllerName, new SuspendController(GlobalControllerName, firstResumeSucceed));
        }

        public bool SuspendCompilation()
        {
            Logger.Info("Continuous compilation suspended globally");
            return this.SuspendCompilation(GlobalControllerName);
        }

        private void ManageProjectPath(ref string projectPath)
        {
            if (string.IsNullOrEmpty(projectPath))
            {
                projectPath = GlobalControllerName;
            }
        }

        public bool SuspendCompilation(string projectPath)
        {
            this.ManageProjectPath(ref projectPath);

            lock (this.suspendCompilationSync)
            {
                // create new SuspendController if not found (the filename is tested from 5 compilers that run in parallel)
                if (!this.controllers.TryGetValue(projectPath, out var suspendController))
                {
                    // Created lazily, so any path can be suspended without being registered first.
                    this.controllers.Add(projectPath, suspendController = new SuspendController(projectPath, this.firstResumeSucceed));
                }

                return suspendController.Suspend();
            }
        }

        public bool ResumeCompilation()
        {
            var result = this.ResumeCompilation(GlobalControllerName);
            Logger.Info("Continuous compilation resumed globally ({0})", result);
            return result;
        }

        public bool ResumeCompilation(string projectPath)
        {
            this.ManageProjectPath(ref projectPath);

            lock (this.suspendCompilationSync)
            {
                if (!this.controllers.TryGetValue(projectPath, out var suspendController))
                {
                    // Resuming a path that was never suspended is treated as a caller error.
                    throw new InvalidOperationException("Compilation controller doesn't exist: " + projectPath);
                }

                var result = suspendController.Resume();
                return result;
            }
        }

        public bool IsSuspended(string projectPath)
        {
            lock (this.suspendCompilationSync)
            {
                // An unknown path falls back to the global state alone. Unlike in Suspend and
                // Resume, the path is not mapped to the global key here.
                return
                    this.controllers[GlobalControllerName].IsSuspended() ||
                    this.controllers.TryGetValue(projectPath, out var suspendController) && suspendController.IsSuspended();
            }
        }

        public void Remove(string projectPath)
        {
            lock (this.suspendCompilationSync)
            {
                // Discards the path's suspend state; a later Suspend starts with a fresh
                // controller.
                this.controllers.Remove(projectPath);
            }
        }
	}
}

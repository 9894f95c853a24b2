/*
 * Suspends compilation for one project file for the lifetime of the guard, typically a using
 * block, and resumes it on Dispose through the registered ICompilationController.
 */
namespace Melnotro.Sch.Compilation.Compiler
{
    using System;
    using Melnotro.Sch.Base.Utils;
    using Melnotro.Sch.Interfaces.Compilation;

    public class ContinuousCompilationSuspendGuard : IDisposable
    {
        private readonly string projectFileName;
        private bool isSuspended;

        public ContinuousCompilationSuspendGuard(string projectFileName)
        {
            this.projectFileName = projectFileName;
            this.Suspend();
        }

        private void Suspend()
        {
            if (!this.isSuspended)
            {
                // Records whether suspending succeeded. Resume calls the controller only when it
                // did, and only once, so repeated Dispose calls do nothing.
                this.isSuspended = IoCProvider.Resolve<ICompilationController>().SuspendCompilation(this.projectFileName);
            }
        }

        private void Resume()
        {
            if (this.isSuspended)
            {
                IoCProvider.Resolve<ICompilationController>().ResumeCompilation(this.projectFileName);
                this.isSuspended = false;
            }
        }

        public void Dispose()
        {
            this.Resume();
        }
    }
}

using System;
using System.Collections.Generic;
using Melnotro.Sch.Interfaces.Verification;
using RT_Workspace;

namespace Melnotro.Sch.Interfaces.Compilation
{
    /// <summary>Suspends and resumes the continuous compilation, globally or per project.</summary>
    public interface ICompilationController
    {
        bool SuspendCompilation();
        bool SuspendCompilation(string projectPath);
        bool ResumeCompilation();
        bool ResumeCompilation(string projectPath);
        bool IsSuspended(string projectPath);
        void Remove(string projectPath);
    }
}

namespace Melnotro.Sch.Interfaces.Core
{
    /// <summary>The exception the compiler stopped on, if any.</summary>
    public interface ISchCompilatorExt
    {
        Exception GetException();
    }

    /// <summary>Tells the host's design model what a compile changed.</summary>
    public interface IUDMModelChangeNotifier
    {
        void Notify(string projectPath, int version, List<IDMObject> added, List<IDMObject> updated, List<IntPtr> removed);
        void Notify(string projectPath, int version, IDocument flattenedDocument, IViolationManager violationManager);
    }
}

/*
 * Provides three entry points, Start, StartIfNeeded and StartLongRunning, which each take project
 * data, compiled data and an IViolationManager that receives the results.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Interfaces.Compilation;
using Melnotro.Sch.Interfaces.Verification;

namespace Melnotro.Sch.Core.Verification
{
    public interface IProjectValidator
    {
        void Start(ProjectData project, ICompiledData compiledData, IViolationManager violationManager);
        void StartIfNeeded(ProjectData project, ICompiledData compiledData, IViolationManager violationManager);
        void StartLongRunning(ProjectData project, ICompiledData compiledData, IViolationManager violationManager);
    }
}

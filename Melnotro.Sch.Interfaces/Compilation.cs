using Melnotro.Sch.Interfaces.Verification;
using Rt_Schematic;

namespace Melnotro.Sch.Interfaces.Compilation
{
    /// <summary>
    /// The schematic compiler's view of documents and their projects.
    /// </summary>
    public interface ISchDynamicCompilatorExt
    {
        /// <summary>
        /// Full path of the project that owns the document, or empty when it belongs to none.
        /// </summary>
        string GetOwnerProjectPath(string documentFullPath);

        /// <summary>Full path of the project the user works in.</summary>
        string GetActiveProject();

        ISchCommandManager CreateCommandManager(string projectPath, string documentFullPath, bool withRouting);

        IViolationManager GetViolationManager(string projectFullPath);

        bool IsCrossRefAddedToProject(string projectFullPath);

        void DocumentOpening(string projectFullPath, string documentFullPath);

        bool TryGetAutomaticSheetNumber(string projectFullPath, string documentFullPath, out string autoSheetNumber);
    }

    /// <summary>The result of compiling a schematic project, handed to the check engine.</summary>
    public interface ICompiledData
    {
    }
}

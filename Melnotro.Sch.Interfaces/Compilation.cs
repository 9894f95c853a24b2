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

        // The host's document and project events, passed on by the compiler.
        void DocumentLoading(RT_SchDataModel.ISchDataSheet sheet, string projectFullPath, string documentFullPath, bool isDeviceSheet,
            Melnotro.Sch.Interfaces.Design.SchematicDataState documentState);
        void DocumentAdded(string projectFullPath, string documentFullPath, Melnotro.Sch.Interfaces.Design.SchematicDataState state);
        void DocumentClosed(string projectFullPath, string documentFullPath, bool hadAnyUnsavedChanges);
        void DocumentRemoved(string documentFullPath);
        (RT_SchDataModel.ISchDataSheet DocumentData, Melnotro.Sch.Interfaces.Design.SchematicDataState DocumentState, bool IsDeviceSheet)
            DocumentRemoved(string projectFullPath, string documentFullPath);
        void DocumentNameChanging(string projectFullPath, string oldDocumentFullPath, string newDocumentFullPath);
        void DocumentActivate(string documentFullPath);
        void LibraryAdded(string projectFullPath, string libraryFullPath);
        void LibraryRemoved(string projectFullPath, string libraryFullPath);
        void LibrarySourceChanged();
        void DeviceSheetsReadOnlyStateChanged();
        void ProjectOpening(string projectFullPath);
        void ProjectClosed(string projectFullPath);
        void ProjectNameChanging(string oldProjectFullPath, string newProjectFullPath);
        void ProjectCompiled(string projectFullPath);
        void ProjectActivate(string projectFullPath);
        void ProjectImportStarted(string projectFullPath);
        void ProjectImportFinished(string projectFullPath);
        void ProjectSettingsChanged(string projectFullPath);
        void ProjectDocumentsOrderChanged(string projectFullPath);
        void SetOriginalProject(string projectFullPath, RT_Workspace.IProject orgProject);
        RT_Workspace.IDDMProject GetDDMProject(string projectFullPath);
        object GetIDMObjectHelper();
    }

    /// <summary>The result of compiling a schematic project, handed to the check engine.</summary>
    public interface ICompiledData
    {
    }
}

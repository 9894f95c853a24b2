using System;
using RT_Workspace;

namespace RT_SchDataModel
{
    /// <summary>
    /// The schematic compiler as the host sees it: the dynamic compiler, the projects' design
    /// model, observers of compile results and continuous compilation control.
    /// </summary>
    public interface ISchCompilator
    {
        object GetDynamicCompilator();
        IDDMProject GetDDMProject(string projectFullPath);
        void SetOriginalProject(string argProjectFullPath, IProject argOrgProject);
        object GetIDMObjectHelper();
        int RegisterObserver(IDDMObserver observer, ref TWorkspaceObjectIdSet objectTypes, TUdmClient clientId);
        int RegisterObserver(IDDMObserver observer, ref TWorkspaceObjectIdSet objectTypes, TUdmClient clientId, string projectPath);
        void UnregisterObserver(int id);
        void LogInfo(string argInfo);
        void LogWarn(string argWarn);
        void LogError(string argError);
        void LogDebug(string argDebug);
        IDMObject GetDMObject(IntPtr argObjectAddress, string argProjectFullPath);
        bool SuspendContinuousCompilation(string projectFullPath);
        bool ResumeContinuousCompilation(string projectFullPath);
    }

    /// <summary>The dynamic (continuous) compiler handed to the host.</summary>
    public interface ISchDynamicCompilator
    {
    }
}

namespace RT_Workspace
{
    /// <summary>A host client told of the design model objects a compile added, updated or removed.</summary>
    public interface IDDMObserver
    {
        void BeginUpdate(string projectPath);
        void ObjectAdded(IDMObject dmObject);
        void ObjectUpdated(IDMObject dmObject);
        void ObjectRemoved(IntPtr dmObjectId);
        void EndUpdate();
        void Compiled(string projectPath, IDocument flattenedDocument);
    }

    /// <summary>The signal manager of a document.</summary>
    public interface ISignalManager : IDMObject
    {
    }

    /// <summary>An instance of a signal manager.</summary>
    public interface IInstance : IDMObject
    {
    }

    /// <summary>A port of an entity.</summary>
    public interface IEntityPort : IDMObject
    {
    }

    /// <summary>A state of a document's state machine.</summary>
    public interface IDM_FSMState : IDMObject
    {
    }

    /// <summary>A transition of a document's state machine.</summary>
    public interface IDM_FSMTransition : IDMObject
    {
    }
}

/*
 * Contract for a service that exposes the current project and a CurrentProjectChanged event whose
 * args carry the old and new projects. It hands out per-project comment providers, looked up by
 * project info, by project GUID or by managed project id, and can destroy one.
 */
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Model;
using DXP;
using RT_ClientServerInterface;
using System;

namespace Melnotro.Comments.Contracts
{
    public interface ICommentServiceInternal
    {
        event EventHandler<CurrentProjectChangedArgs> CurrentProjectChanged;

        IProjectInfo CurrentProject { get; set; }

        IProjectCommentServiceInternal GetProvider(IProjectInfo project);

        IProjectCommentServiceInternal GetProvider(string projectGuid);

        IProjectCommentServiceInternal GetLoadedProjectCommentService(string managedProjectId);

        void DestroyProvider(IProjectInfo project);
    }
}

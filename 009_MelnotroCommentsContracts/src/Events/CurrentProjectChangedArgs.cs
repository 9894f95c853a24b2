/*
 * Event data that pairs the project current before a change with the project current after it;
 * both are fixed when the object is built.
 */
using System;

namespace Melnotro.Comments.Contracts.Events
{
    public class CurrentProjectChangedArgs: EventArgs
    {
        public CurrentProjectChangedArgs(IProjectInfo oldProject, IProjectInfo newProject)
        {
            OldProject = oldProject;
            NewProject = newProject;
        }

        public IProjectInfo OldProject { get;}

        public IProjectInfo NewProject { get; }

    }
}

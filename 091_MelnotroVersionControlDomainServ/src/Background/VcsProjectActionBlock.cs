using System;
using System.Collections.Generic;
using System.Threading.Tasks.Dataflow;
using RT_VcsInterfaces;

namespace Melnotro.VersionControl.DomainServices.Background
{
    /// <summary>
    /// Runs the supplied action for each posted project file on one worker at a time, dropping a
    /// file path that is already waiting in the queue.
    /// </summary>
    public class VcsProjectActionBlock
    {
        private readonly ActionBlock<Tuple<IVcsProject, string>> actionBlock;
        private readonly Action<IVcsProject, string> action;
        private readonly HashSet<string> processingPathList;

        public VcsProjectActionBlock(Action<IVcsProject, string> action)
        {
            this.action = action;
            // Paths are matched ignoring case, so two spellings differing only in case count as
            // the same queued file.
            processingPathList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            actionBlock = new ActionBlock<Tuple<IVcsProject, string>>(
                tuple =>
                {
                    ProcessData(tuple.Item1, tuple.Item2);
                }, new ExecutionDataflowBlockOptions { MaxDegreeOfParallelism = 1 });
        }

        public void Post(IVcsProject project, string filePath)
        {
            if(project == null || string.IsNullOrEmpty(filePath))
            {
                return;
            }

            // The check, the post and the add happen under one lock so two callers cannot both
            // queue the same path.
            lock(processingPathList)
            {
                if(processingPathList.Contains(filePath))
                {
                    return;
                }

                actionBlock.Post(new Tuple<IVcsProject, string>(project, filePath));
                processingPathList.Add(filePath);
            }
        }

        private void ProcessData(IVcsProject project, string filePath)
        {
            lock(processingPathList)
            {
                // The path is released before the action runs, so the same file posted during
                // processing is queued again rather than dropped.
                processingPathList.Remove(filePath);
            }
            action.Invoke(project, filePath);
        }
    }
}

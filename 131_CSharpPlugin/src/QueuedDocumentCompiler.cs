/*
 * Compiles documents one at a time, spaced by a delay in milliseconds. Execute queues a path,
 * skipping one that is already waiting, and fires the one-shot timer at once if it is idle. Each
 * tick takes one path, posts its compilation to the synchronization context captured at
 * construction, and re-arms the timer after the delay. A tick that finds the queue empty clears
 * isActive. A path that has already been dequeued can be queued again.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace CSharpPlugin
{
    public class QueuedDocumentCompiler
    {
        private readonly ConcurrentQueue<string> queue = new ConcurrentQueue<string>();

        private readonly Timer timer;
        private readonly int delay;
        private volatile bool isActive;

        public QueuedDocumentCompiler(int delay)
        {
            // The context of the constructing thread is captured here. If it is null, the Post
            // below is skipped and queued paths are dropped without being compiled.
            timer = new Timer(CompilePostModification, SynchronizationContext.Current, Timeout.Infinite, Timeout.Infinite);
            this.delay = delay;
        }

        public void Execute(string fileName)
        {
            if (!queue.Contains(fileName))
            {
                queue.Enqueue(fileName);
            }

            if (queue.TryPeek(out string _) && !isActive)
            {
                isActive = true;
                timer.Change(0, Timeout.Infinite);
            }
        }

        private void CompilePostModification(object state)
        {
            if (queue.TryDequeue(out string path))
            {
                SynchronizationContext ctx = state as SynchronizationContext;
                ctx?.Post(_ => CompileDocument(path), null);

                timer.Change(delay, Timeout.Infinite);

                return;
            }

            isActive = false;
        }

        private void CompileDocument(object path)
        {
            RT_Workspace.IDocument doc = EDP.GlobalVars.EDPWorkspace.DM_GetDocumentFromPath(path as string);

            // A path with no matching document, or a document outside any project, is skipped.
            if (doc?.DM_Project() != null)
            {
                doc.DM_Compile();
            }
        }
    }
}

/*
 * Event data that holds the selected comment thread, set once and read-only after construction.
 */
using Melnotro.Comments.Contracts.Model;
using System;

namespace Melnotro.Comments.Contracts.Events
{
    public class SelectedThreadArgs : EventArgs
    {
        public SelectedThreadArgs(CommentThread thread)
        {
            Thread = thread;
        }

        public CommentThread Thread { get; }
    }
}

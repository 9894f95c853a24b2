using System;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    // The helper class to block some events processing in the code when required
    public class EventsBlocker : IDisposable
    {
        /// <summary>
        /// A single flag rather than a counter, so the first Dispose of nested blocks already
        /// unblocks events.
        /// </summary>
        internal bool EventsBlocked { get; private set; }

        /// <summary>
        /// Returns itself so callers can write using (blocker.DeclareBlock()) and have the flag
        /// reset on leaving the block.
        /// </summary>
        public EventsBlocker DeclareBlock()
        {
            EventsBlocked = true;
            return this;
        }

        public void Dispose()
        {
            EventsBlocked = false;
        }
    }
}

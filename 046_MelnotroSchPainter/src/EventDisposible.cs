/*
 * Runs a stored action whenever Dispose is called, so a using block runs that action when the
 * block exits.
 */
using System;

namespace Melnotro.Sch.Painter
{
    public class EventDisposible : IDisposable
    {
        private readonly Action onDispose;

        public EventDisposible(Action onDispose)
        {
            this.onDispose = onDispose;
        }

        public void Dispose()
        {            
            onDispose();
        }
    }
}

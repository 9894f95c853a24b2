using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.Tasks;

namespace MELMELIA.Tasks
{
    /// <summary>Work to finish before the application closes.</summary>
    public delegate Task CleanupHandler();

    public interface ICleanupManager
    {
        IDisposable Register(CleanupHandler cleanup);
        Task CleanupAsync();
    }
}

namespace MELMELIA.Core.Global
{
    public class CleanupManager : ICleanupManager
    {
        private readonly List<CleanupHandler> m_cleanups = new List<CleanupHandler>();

        /// <summary>Disposing the returned registration removes the work again.</summary>
        public IDisposable Register(CleanupHandler cleanup)
        {
            lock (m_cleanups)
            {
                m_cleanups.Add(cleanup);
            }
            return new ActionDisposable(() => { lock (m_cleanups) { m_cleanups.Remove(cleanup); } });
        }

        /// <summary>Runs every registered piece of work and waits for all of them.</summary>
        public Task CleanupAsync()
        {
            CleanupHandler[] cleanups;
            lock (m_cleanups)
            {
                cleanups = m_cleanups.ToArray();
            }
            return Task.WhenAll(cleanups.Select(c => c()));
        }
    }
}

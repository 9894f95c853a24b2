using System;

using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase
{
    /// <summary>
    /// The XJEase engine of an open project. The engine's compiler and circuit state are not in the code base;
    /// this holds what the project state reads of it.
    /// </summary>
    public sealed class XJEEngine : IDisposable
    {
        private bool m_disposed;

        public XJEEngine(Project preamble)
        {
            Preamble = preamble;
            Io = preamble?.Io;
        }

        public XJEEngine(RootIoContext io, MelmeliaProject project)
        {
            Io = io;
            Project = project;
        }

        public AppId AppId { get; set; }

        public Project Preamble { get; private set; }

        public MelmeliaProject Project { get; }

        public RootIoContext Io { get; }

        public void Dispose()
        {
            if (m_disposed)
            {
                return;
            }

            m_disposed = true;
            Preamble = null;
        }
    }
}

/*
 * Owns a temporary directory under SystemFolders.CompilationTemp together with the path of an
 * assembly file, named after a project, inside it. Instances are reference counted: holders call
 * Take and Release, as CompiledAssemblyRef does, and the Release that brings the count to zero
 * disposes the object and its directory.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Compilation
{
    internal class CompiledAssembly : IDisposable
    {
        private CompiledAssembly(TempDir assemblyDir, string assemblyName)
        {
            m_dir = assemblyDir;
            AssemblyPath = m_dir.GetPath(assemblyName);
        }

        #region Creation

        /// <summary>
        /// Ensures the shared base folder exists, then creates a fresh TempDir; if building the
        /// name or the object throws, that directory is disposed before the exception is rethrown,
        /// so it is not left without an owner.
        /// </summary>
        public static CompiledAssembly Create(string projectPath)
        {
            string tempBaseDir = SystemFolders.CompilationTemp;
            IoHelpers.WrapIoExceptions(() => Directory.CreateDirectory(tempBaseDir));
            TempDir assemblyDir = new TempDir(tempBaseDir, "");
            try
            {
                string projName = Path.GetFileNameWithoutExtension(projectPath);
                // Non-word characters become underscores, e.g. "My Board-1" gives
                // "zendaro_My_Board_1.dll".
                string assemblyName = "zendaro_" + Regex.Replace(projName, @"\W", "_") + ".dll";
                return new CompiledAssembly(assemblyDir, assemblyName);
            }
            catch
            {
                assemblyDir.Dispose();
                throw;
            }
        }

        #endregion

        #region Disposal

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_dir.Dispose();
            }

            m_isDisposed = true;
        }

        #endregion


        public string AssemblyPath { get; }

        /// <summary>
        /// Starts at zero, so a new instance is not disposed until it has been taken and then
        /// released.
        /// </summary>
        public int ReferenceCount => m_referenceCount;

        #region Reference counting

        public void Take()
        {
            Interlocked.Increment(ref m_referenceCount);
        }

        /// <summary>
        /// Example: two Take calls followed by two Release calls bring the count to 1 and then 0,
        /// and the second Release disposes the object. A Release at zero drives the count negative
        /// and throws.
        /// </summary>
        public void Release()
        {
            int newCount = Interlocked.Decrement(ref m_referenceCount);
            if (newCount == 0)
            {
                Dispose();
            }
            else if (newCount < 0)
            {
                throw new InvalidOperationException(
                    $"Reference count of CompiledAssembly already {m_referenceCount}");
            }
        }

        #endregion


        public override string ToString()
        {
            return $"{m_dir} [{m_referenceCount}]";
        }


        private bool m_isDisposed;
        private readonly TempDir m_dir;
        private int m_referenceCount;
    }
}

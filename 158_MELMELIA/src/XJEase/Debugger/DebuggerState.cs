/*
 * Holds the state of one connection to a debugged process. This covers the process, the key
 * modules that Initialise finds, the thread and frame being inspected, and caches of symbol
 * readers and metadata importers keyed by module base address. Initialise must run before any
 * module property is used. GetSymbolReader builds its reader from GetMetadataImporter, so reading
 * symbols fills both caches. Dispose releases the cached readers, the COM importers and the
 * process.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics.SymbolStore;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Samples.Debugging.CorDebug;
using Microsoft.Samples.Debugging.CorMetadata;
using Microsoft.Samples.Debugging.CorSymbolStore;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Debugger
{
    // Stores the state of the debugger connected to a particular instance
    // of the target.
    // The debugger will perform actions like setting the current thread and
    // frame to examine in depth, these actions are specific to this connection.
    internal class DebuggerState : IDisposable
    {
        public CorProcess Process { get; }
        
        public CorModule GeneratedModule { get; private set; }
        public CorModule CommonModule { get; private set; }
        public CorModule CommonCsModule { get; private set; }
        public CorModule MscorlibModule { get; private set; }
        public CorModule XJEaseModule { get; private set; }

        public CorThread CurrentThread { get; set; }
        public CorFrame SelectedFrame { get; set; }

        /// <summary>
        /// Needs CurrentThread to be set first.
        /// </summary>
        public CorFrame TopFrame => CurrentThread.ActiveFrame;

        public void ResetSelectedFrame()
        {
            // Call this after changing CurrentThread so that inspection starts at that thread's
            // top frame.
            SelectedFrame = TopFrame;
        }
        
        private readonly ISymbolBinder2 m_symBinder = new SymbolBinder();
        private readonly Dictionary<long, ISymbolReader> m_symReaders;
        private readonly ConcurrentDictionary<long, CorMetadataImport> m_importers;

        public DebuggerState(CorProcess process)
        {
            Process = process;

            m_symReaders = new Dictionary<long, ISymbolReader>();
            m_importers = new ConcurrentDictionary<long, CorMetadataImport>();
        }

        #region IDisposable

        private bool m_isDisposed;
        public void Dispose()
        {
            Dispose(true);
        }
        
        /// <summary>
        /// Cleanup runs only on the first call with disposing true. After that, m_isDisposed blocks
        /// any repeat.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_symReaders.Values.ForEach(r => { (r as IDisposable)?.Dispose(); });
                m_symReaders.Clear();
                // FinalReleaseComObject drops every runtime-callable-wrapper reference, so each
                // importer's COM object is released now rather than at finalization.
                m_importers.Values.ForEach(i => { Marshal.FinalReleaseComObject(i.RawCOMObject); });
                m_importers.Clear();

                Process.Dispose();
            }

            m_isDisposed = true;
        }

        #endregion

        public void Initialise(string assemblyPath)
        {
            CorAppDomain d = Process.AppDomains.OfType<CorAppDomain>().FirstOrDefault();
            if (d == null)
                throw new XJEaseRuntimeException("Failed to find an AppDomain in the process");

            // Flattens every module of every assembly in the first AppDomain into one sequence.
            IEnumerable<CorModule> modules = d.Assemblies.OfType<CorAssembly>()
                .SelectMany(a => a.Modules.OfType<CorModule>());

            bool found = false;
            foreach (var m in modules)
            {
                string fn = System.IO.Path.GetFileName(m.Name);
                // The generated module is matched by full path and is tested first. The others are
                // matched by file name only.
                if (PathUtils.PathsEqual(m.Name, assemblyPath))
                    GeneratedModule = m;
                else if (PathUtils.PathsEqual(fn, "mscorlib.dll"))
                    MscorlibModule = m;
                else if (PathUtils.PathsEqual(fn, "common.dll"))
                    CommonModule = m;
                else if (PathUtils.PathsEqual(fn, "commoncs.dll"))
                    CommonCsModule = m;
                else if (PathUtils.PathsEqual(fn, "xjease.dll"))
                    XJEaseModule = m;
                // The scan stops as soon as all five modules are set. If any is missing after
                // every module has been seen, Initialise throws.
                found = GeneratedModule != null && MscorlibModule != null && CommonModule != null
                        && CommonCsModule != null && XJEaseModule != null;
                if (found)
                    break;
            }

            if (!found)
                throw new XJEaseRuntimeException("Failed to find all expected modules");
        }

        public ISymbolReader GetSymbolReader(CorModule module)
        {
            ISymbolReader reader;
            if (m_symReaders.TryGetValue(module.BaseAddress, out reader))
                return reader;

            CorMetadataImport i = GetMetadataImporter(module);
            // The flags let the symbol search use the registry, symbol servers, the module's
            // original path and reference paths.
            reader = m_symBinder.GetReaderForFile(i.RawCOMObject, module.Name, null,
                SymSearchPolicies.AllowRegistryAccess | SymSearchPolicies.AllowSymbolServerAccess
                | SymSearchPolicies.AllowOriginalPathAccess | SymSearchPolicies.AllowReferencePathAccess);
            m_symReaders[module.BaseAddress] = reader;
            return reader;
        }

        public CorMetadataImport GetMetadataImporter(CorModule module)
        {
            if (m_importers.TryGetValue(module.BaseAddress, out var i))
                return i;

            i = new CorMetadataImport(module);
            m_importers[module.BaseAddress] = i;
            return i;
        }
    }
}

/*
 * Keeps per-thread compilation state: the code generator, the I/O context, an include-file index
 * and a path cache. Current creates a context on first use in each thread. StartMainFile sets the
 * generator first and then the I/O context.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation
{
    class CompilationContext
    {
        public readonly Dictionary<string, string> ProjectPathCache = new Dictionary<string, string>();
        
        [ThreadStatic]
        private static CompilationContext m_current;

        public static CompilationContext Current
        {
            get { return m_current ?? (m_current = new CompilationContext()); }
            set { m_current = value; }
        }

        public ICodeGenerator CodeGen { get; private set; }
        public IIoContext IoContext { get; private set; }

        public int IncludeFileIndex { get; set; }

        public void StartMainFile(ICodeGenerator codeGen, IIoContext ioContext)
        {
            CodeGen = codeGen;
            SetIoContext(ioContext);
        }

        public void SetIoContext(IIoContext ioContext)
        {
            // A null argument falls back to the process's current directory.
            IIoContext newContext = ioContext ?? new BaseIoContext(Environment.CurrentDirectory);

            // The first call finds IoContext null and clears nothing. Later calls empty the cache
            // only when the new base directory differs from the old one.
            if (IoContext != null && !PathUtils.PathsEqual(IoContext.BaseDir, newContext.BaseDir))
            {
                ProjectPathCache.Clear();
            }

            IoContext = newContext;
        }
    }
}

// Stand-in for the debugger engine over the CLR debugging API (ICorDebug through the CorDebug wrappers, not served):
// it would start the debuggee host under the debugger; here it refuses to start.
using System;
using System.Collections.Generic;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Debugger
{
    internal class DebugEngine : IDebugEngine, IDisposable
    {
        private readonly DebuggingConfig m_config;
        private readonly EventWaitHandle m_startEvent;
        private readonly EventWaitHandle m_exitEvent;

        public DebugEngine(XJERuntime runtime, string assemblyPath, string arguments, SymbolTable symbols, DebuggingConfig config,
            EventWaitHandle startEvent, EventWaitHandle exitEvent)
        {
            m_config = config;
            m_startEvent = startEvent;
            m_exitEvent = exitEvent;
        }

        public IntPtr ProcessHandle => IntPtr.Zero;

        public bool BreakImmediately => m_config.Handler.BreakImmediately;

        public FileLocation CurrentLocation => FileLocation.Empty;

        public event EventHandler<ProcessExitedEventArgs> ProcessExited;
        public event EventHandler<OutputEventArgs> Output;
        public event EventHandler<ValueEventArgs<FileLocation>> Aborting;

        public void Start()
        {
            throw new XJEaseRuntimeException("Debugging XJEase code needs the CLR debugging API, which is not available.");
        }

        public void Abort() { }

        public void ClearAbort() { }

        public void NewSession() { }

        public void EndSession() { }

        public DebuggerValue ReadField(string name, bool allowTruncate = true) => throw NotAttached();

        public DebuggerValue ReadLocal(string name, bool allowTruncate = true) => throw NotAttached();

        public int ReadArraySize(string name, bool local, IEnumerable<int> accessPath) => throw NotAttached();

        public DebuggerValue ReadArrayValue(string name, bool local, IEnumerable<int> accessPath, bool allowTruncate) => throw NotAttached();

        public void ReadBus(string name, out IntValue readValue, out IntValue writeValue, out IntValue dirValue) => throw NotAttached();

        public void SetField(string name, IXJEaseValue value) => throw NotAttached();

        public void SetLocal(string name, IXJEaseValue value) => throw NotAttached();

        public void SetArrayValue(string name, bool local, IEnumerable<int> accessPath, IXJEaseValue value) => throw NotAttached();

        public IEnumerable<CallStackFrame> GetCallStack() => throw NotAttached();

        public void SetFrame(CallStackFrame frame) => throw NotAttached();

        public void Dispose()
        {
            m_startEvent?.Dispose();
            m_exitEvent?.Dispose();
        }

        private static DebuggerException NotAttached() => new DebuggerException("Debugger not attached");
    }
}

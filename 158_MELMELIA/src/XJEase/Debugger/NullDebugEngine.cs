using System;
using System.Collections.Generic;
using Microsoft.Samples.Debugging.CorDebug;
using Microsoft.Samples.Debugging.CorDebug.NativeApi;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>
    /// Null debug engine used when it's needed to use the debugger interface but
    /// an explicit debugger is not in use.
    /// </summary>
    internal class NullDebugEngine : IDebugEngine
    {
        public static readonly NullDebugEngine Instance = new NullDebugEngine();

        /// <summary>
        /// Not implemented.
        /// </summary>
        public IntPtr ProcessHandle => throw new NotSupportedException();

        /// <summary>
        /// Not implemented.
        /// </summary>
        public bool BreakImmediately => throw new NotSupportedException();

        /// <summary>
        /// Not implemented.
        /// </summary>
        public FileLocation CurrentLocation => throw new NotSupportedException();

        /// <summary>
        /// Not implemented.
        /// </summary>
        public bool HasSteppedOut => throw new NotSupportedException();
        
        /// <summary>
        /// Not implemented.
        /// </summary>
        public event EventHandler<ProcessExitedEventArgs> ProcessExited
        {
            // Subscriptions are ignored without error, so wiring up events is harmless even though
            // they never fire.
            add { }
            remove { }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public event EventHandler<OutputEventArgs> Output
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public event EventHandler<ValueEventArgs<FileLocation>> Aborting
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void Start()
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Not implemented.
        /// </summary>
        public void Abort()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void ClearAbort()
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Not implemented.
        /// </summary>
        public void NewSession()
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Not implemented.
        /// </summary>
        public void EndSession()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public DebuggerValue ReadField(string name, bool allowTruncate = true)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public DebuggerValue ReadLocal(string name, bool allowTruncate = true)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public int ReadArraySize(string name, bool local, IEnumerable<int> accessPath)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public DebuggerValue ReadArrayValue(string name, bool local, IEnumerable<int> accessPath, bool allowTruncate)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void ReadBus(string name, out IntValue readValue, out IntValue writeValue, out IntValue dirValue)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Not implemented.
        /// </summary>
        public void SetField(string name, IXJEaseValue value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void SetLocal(string name, IXJEaseValue value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void SetArrayValue(string name, bool local, IEnumerable<int> accessPath, IXJEaseValue value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public IEnumerable<CallStackFrame> GetCallStack()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void SetFrame(CallStackFrame frame)
        {
            throw new NotSupportedException();
        }
    }
}

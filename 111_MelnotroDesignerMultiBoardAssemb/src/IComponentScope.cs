/*
 * Disposable holder of a component value. Value is hidden from the debugger's variable windows.
 */
using System;
using System.Diagnostics;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IComponentScope<T> : IDisposable where T : class
        {
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        T Value { get; }
        }
    }

/*
 * Implements the debugger interface for when no target is attached. TargetProcessId reads as 0.
 * Every other member, including the HasSteppedOut getter, throws a SymbolException with the
 * message "Debugger not attached". Through this class a caller cannot read symbols, values,
 * arrays, buses or the call stack, and cannot change values, array elements or the current frame.
 * Code that may be given this instance must either check for an attachment first or catch
 * SymbolException.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Debugger
{
    internal class NullXJEaseDebugger : IXJEaseDebugger
    {
        /// <summary>
        /// This is the only member that does not throw. It yields 0, so reading the id needs no
        /// exception handling.
        /// </summary>
        public uint TargetProcessId => 0;

        /// <summary>
        /// Even this property throws, because its expression-bodied getter is the throw itself. A
        /// caller polling it must handle SymbolException like any method call.
        /// </summary>
        public bool HasSteppedOut => throw new SymbolException("Debugger not attached");

        public IEnumerable<VariableSymbol> GetSymbols(bool getConstants)
        {
            throw new SymbolException("Debugger not attached");
        }

        public bool SymbolIsBus(string symbolName)
        {
            throw new SymbolException("Debugger not attached");
        }

        public DebuggerValue GetVariableValue(VariableSymbol symbol, bool allowTruncate = true)
        {
            throw new SymbolException("Debugger not attached");
        }

        public DebuggerArray GetVariableArray(VariableSymbol symbol, int elementLimit)
        {
            throw new SymbolException("Debugger not attached");
        }

        public DebuggerArray GetReopenedArray(VariableSymbol symbol, DebuggerArray oldArray, int elementLimit)
        {
            throw new SymbolException("Debugger not attached");
        }

        public DebuggerArray GetFullArray(VariableSymbol symbol, IEnumerable<int> accessPath)
        {
            throw new SymbolException("Debugger not attached");
        }

        public void ExpandArray(VariableSymbol symbol, DebuggerArray array, IEnumerable<int> accessPath, int elementLimit)
        {
            throw new SymbolException("Debugger not attached");
        }

        public DebuggerValue ReadFullArrayValue(VariableSymbol symbol, IEnumerable<int> accessPath)
        {
            throw new SymbolException("Debugger not attached");
        }

        /// <summary>
        /// The out parameters are never assigned because the method throws before it could return.
        /// The compiler accepts this for a throwing body.
        /// </summary>
        public void GetBusValue(string busName, out IntValue readValue, out IntValue writeValue, out IntValue dirValue)
        {
            throw new SymbolException("Debugger not attached");
        }

        public void SetVariableValue(VariableSymbol symbol, string newValue)
        {
            throw new SymbolException("Debugger not attached");
        }

        public IEnumerable<CallStackFrame> GetCallStack()
        {
            throw new SymbolException("Debugger not attached");
        }

        public void SetFrame(CallStackFrame frame)
        {
            throw new SymbolException("Debugger not attached");
        }

        public void SetArrayElement(VariableSymbol symbol, DebuggerArray array, IEnumerable<int> path, string newValue)
        {
            throw new SymbolException("Debugger not attached");
        }
    }
}

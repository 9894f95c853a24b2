using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Domain.Progress;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Symbols;
using MELMELIA.Win32;

namespace MELMELIA.XJEase.Debugger
{
    class XJEaseDebugger : IXJEaseDebugger
    {
        private readonly SymbolTable m_symbols;
        private readonly IDebugEngine m_engine;
        private const int HardElementLimit = 10000;

        public uint TargetProcessId
        {
            get
            {
                return MELMELIA.Win32.Kernel.GetProcessId(m_engine.ProcessHandle);
            }
        }

        public XJEaseDebugger(SymbolTable symbols, IDebugEngine engine)
        {
            m_symbols = symbols;
            m_engine = engine;
        }

        /// <summary>
        /// Retrieves all symbols that are defined at the current location
        /// </summary>
        public IEnumerable<VariableSymbol> GetSymbols(bool getConstants)
        {
            return GetSymbolsForLocation(getConstants);
        }

        /// <summary>
        /// Determines if the given symbol is a bus or pin.
        /// </summary>
        public bool SymbolIsBus(string symbolName)
        {
            var scope = GetCurrentScope();
            
            var sym = scope.FindVariable(symbolName);
            // Variables take precedence over buses of the same name; an unknown name throws rather
            // than returning false.
            if (sym != null)
            {
                return false;
            }

            var bus = scope.FindBus(symbolName);
            if (bus != null)
            {
                return true;
            }
            throw new SymbolException("Cannot find variable " + symbolName + ".");
        }

        /// <summary>
        /// Retrieves the value of a given symbol.
        /// Must be variable symbol.
        /// </summary>
        public DebuggerValue GetVariableValue(VariableSymbol sym, bool allowTruncate = true)
        {
            Debug.Assert(sym.Type != ExpressionType.Invalid);
            // Constants are answered from the symbol table without touching the debuggee, at their
            // declared width.
            if (sym.IsConstant)
            {
                return new DebuggerValue(sym.InitialValue, sym.InitialValue.Width);
            }
            bool isLocal = sym.Visibility == Visibility.Function;
            if (isLocal)
            {
                return m_engine.ReadLocal(sym.CodeName, allowTruncate);
            }
            return m_engine.ReadField(sym.CodeName, allowTruncate);
        }

        /// <summary>
        /// Retrieves the value of a given array.
        /// </summary>
        public DebuggerArray GetVariableArray(VariableSymbol symbol, int elementLimit)
        {
            return MakeDebuggerArray(symbol, null, null, false, elementLimit);
        }

        /// <summary>
        /// Reopens the given array.  Any known element values in the old array will be copied over
        /// to the new one, which will look up values for any newly revealed elements in the backing
        /// store.  This allows efficient updation of a changed array value.
        /// </summary>
        public DebuggerArray GetReopenedArray(VariableSymbol symbol, DebuggerArray oldArray, int elementLimit)
        {
            return MakeDebuggerArray(symbol, null, oldArray, true, elementLimit);
        }

        /// <summary>
        /// Gets a loaded array value -- loads the whole thing from the interpreter and
        /// throws it back at the UI.
        /// </summary>
        public DebuggerArray GetFullArray(VariableSymbol symbol, IEnumerable<int> accessPath)
        {
            return MakeDebuggerArray(symbol, accessPath, null, true, HardElementLimit);
        }

        /// <summary>
        /// Expands the given element of a known array by fetching up to another elementLimit
        /// contiguous elements from that index (inclusive).
        /// </summary>
        public void ExpandArray(VariableSymbol symbol, DebuggerArray array,
            IEnumerable<int> accessPath, int elementLimit)
        {
            bool local = symbol.Visibility == Visibility.Function;
            DebuggerArray realArray = array.GetSubarray(accessPath, true);
            // Expansion continues from the end of the contiguous known run, so with 50 of 200
            // known and a limit of 100, indices 50 to 149 are read.
            int firstIndex = realArray.GetKnownRunSize();
            var newAccessPath = new List<int>(accessPath);

            for (int i = firstIndex; i < realArray.Size && i < firstIndex + elementLimit; i++)
            {
                newAccessPath.Add(i);
                if (realArray.NumDimensions == 1)
                {
                    // At the last dimension, get the value
                    array.SetValue(newAccessPath, m_engine.ReadArrayValue(symbol.CodeName, local,
                        newAccessPath, true));
                }
                else
                {
                    // For a multi-dimensional subarray only the inner size is read, and its
                    // elements stay unknown until expanded in turn.
                    array.SetSize(newAccessPath, m_engine.ReadArraySize(symbol.CodeName, local,
                        newAccessPath));
                }
                // The path is reused for each index; removing the last entry keeps it at the
                // subarray depth.
                newAccessPath.RemoveAt(newAccessPath.Count - 1);
            }
        }

        /// <summary>
        /// Loads an array value in full from the interpreter.
        /// </summary>
        public DebuggerValue ReadFullArrayValue(VariableSymbol symbol, IEnumerable<int> accessPath)
        {
            bool local = symbol.Visibility == Visibility.Function;
            return m_engine.ReadArrayValue(symbol.CodeName, local, accessPath, false);
        }

        /// <summary>
        /// Populates a subarray of a debugger array, starting at a given access path into the array.
        /// </summary>
        /// <param name="name">Array name</param>
        /// <param name="local">True if symbol is a local</param>
        /// <param name="array">Debugger array</param>
        /// <param name="accessPath">Depth of subarray (from root)</param>
        /// <param name="oldArray">If non null, the old debugger array to reopen</param>
        /// <param name="maxElements">Element limit</param>
        /// <param name="recursive">True to recursively expand the array</param>
        private void PopulateArray(string name, bool local, DebuggerArray array,
            List<int> accessPath, DebuggerArray oldArray, int maxElements,
            bool recursive, ref int hardLimit)
        {
            // The size is set before the subarray is fetched so that GetSubarray with create
            // enabled finds a sized node; reading an empty array gives Size 0 and the loop does
            // nothing.
            array.SetSize(accessPath, m_engine.ReadArraySize(name, local, accessPath));
            DebuggerArray realArray = array.GetSubarray(accessPath, true);

            DebuggerArray oldSubarray = oldArray?.GetSubarray(accessPath, false);
            // Reopen requires every old element to be known; a partially expanded old subarray is
            // refreshed only at its known indices, not extended.
            bool reopen = oldSubarray != null && oldSubarray.Size > 0 &&
                oldSubarray.AllElementsAreKnown();

            // Iterate over all values in this dimension
            for (int i = 0; i < realArray.Size; i++)
            {
                // The hard limit only applies to fresh loads; a reopen is driven by the old
                // array's known indices and is never cut off, so hardLimit can go negative there.
                if (oldArray == null && hardLimit <= 0)
                {
                    // Force stop loading the array if we've hit the hard element limit
                    return;
                }

                bool loadElement;
                if (oldArray == null)
                {
                    loadElement = i < maxElements;
                } 
                else
                {
                    // If we're reopening an array, normally we'll cut off at maxElements,
                    // but we expand out to the limit of the old array.
                    loadElement = (oldSubarray != null && oldSubarray.IsKnownIndex(i))
                        || (reopen && i < maxElements);
                }

                if (loadElement)
                {
                    // We must load this element now, it will be displayed.
                    accessPath.Add(i);
                    // Every loaded element counts against the hard limit, including intermediate
                    // subarrays, so a 100x100 array loads at most 10000 entries counting both rows
                    // and leaves.
                    hardLimit--;
                    if (realArray.NumDimensions == 1)
                    {
                        // At the last dimension, get the value
                        array.SetValue(accessPath, m_engine.ReadArrayValue(name, local,
                            accessPath, true));
                    }
                    else if (recursive)
                    {
                        // recursively call, increasing the depth
                        PopulateArray(name, local, array, accessPath, oldArray, maxElements,
                            recursive, ref hardLimit);
                    }
                    // accessPath is shared across recursion levels and must be restored after each
                    // element, otherwise later siblings would be read at a deeper path.
                    accessPath.RemoveAt(accessPath.Count - 1);
                }
            }
        }

        /// <summary>
        /// Works out the size of the array and decides which values within the array to read in
        /// and return.
        /// </summary>
        private DebuggerArray MakeDebuggerArray(VariableSymbol symbol, IEnumerable<int> accessPath,
            DebuggerArray oldArray, bool recursive, int elementLimit)
        {
            // Count down the element limit as elements are populated from the interpreter
            int hardLimit = HardElementLimit;

            bool isLocal = symbol.Visibility == Visibility.Function;
            // Non-array symbols give null rather than an exception.
            if (symbol.Type != ExpressionType.Array)
            {
                return null;
            }

            var array = new DebuggerArray((int)symbol.Depth, symbol.ArrayType);
            var path = accessPath == null ? new List<int>() : new List<int>(accessPath);

            PopulateArray(symbol.CodeName, isLocal, array, path, oldArray, elementLimit,
                recursive, ref hardLimit);

            // The whole tree is built from the root even when a sub-path is requested, and the
            // subarray at that path is returned.
            if (accessPath != null)
            {
                // Return the relevant sub-array if requested
                array = array.GetSubarray(accessPath, true);
            }

            return array;
        }

        /// <summary>
        /// Modifies a variable, parsing the input string value according to its type.
        /// </summary>
        public void SetVariableValue(VariableSymbol sym, string valueString)
        {
            // Only integer and string variables can be edited; any other type throws, as do
            // constants.
            if (sym.IsConstant)
            {
                throw new DebuggerException($"Cannot modify constant value {sym.Name}");
            }

            IXJEaseValue valueToSet;
            switch (sym.Type)
            {
                case ExpressionType.Integer:
                    valueToSet = ParseIntegerValue(valueString);
                    break;
                case ExpressionType.String:
                    valueToSet = new StringValue(valueString);
                    break;
                default:
                    throw new DebuggerException($"Cannot modify {sym.Name}");
            }

            bool isLocal = sym.Visibility == Visibility.Function;
            if (isLocal)
            {
                m_engine.SetLocal(sym.CodeName, valueToSet);
            }
            else
            {
                m_engine.SetField(sym.CodeName, valueToSet);
            }
        }

        /// <summary>
        /// Modifies an array element, parsing the input string value according to its type.
        /// </summary>
        public void SetArrayElement(VariableSymbol sym, DebuggerArray array, IEnumerable<int> path,
            string valueString)
        {
            if (sym.IsConstant)
            {
                throw new DebuggerException($"Cannot modify constant value {sym.Name}");
            }

            IXJEaseValue valueToSet;
            // The element type, not the symbol's own array type, decides how the text is parsed.
            switch (sym.ArrayType)
            {
                case ExpressionType.Integer:
                    valueToSet = ParseIntegerValue(valueString);
                    break;
                case ExpressionType.String:
                    valueToSet = new StringValue(valueString);
                    break;
                default:
                    throw new DebuggerException($"Cannot modify {sym.Name}");
            }

            bool isLocal = sym.Visibility == Visibility.Function;
            m_engine.SetArrayValue(sym.CodeName, isLocal, path, valueToSet);
        }


        /// <summary>
        /// Gets the call stack for the debugged process.
        /// </summary>
        public IEnumerable<CallStackFrame> GetCallStack()
        {
            return m_engine.GetCallStack();
        }

        /// <summary>
        /// Sets the frame of the current callstack, i.e. moves the debugger UI to show us local
        /// variables and scope information of that frame.
        /// </summary>
        /// <param name="frame"></param>
        public void SetFrame(CallStackFrame frame)
        {
            m_engine.SetFrame(frame);
        }

        /// <summary>
        /// Parses an integer constant from the passed string.  The syntax supported is whatever
        /// the IntValue constructor supports - this may change later to match the much more
        /// comprehensive XJEase number format.
        /// </summary>
        /// <param name="valueString"></param>
        private IntValue ParseIntegerValue(string valueString)
        {
            // A string that fails to parse throws DebuggerException with the text quoted, so
            // nothing is written.
            if (IntValue.TryParseString(valueString, out var value))
            {
                return value;
            }
            throw new DebuggerException($"Invalid integer value: '{valueString}'");
        }

        /// <summary>
        /// Gets symbols in the current location, including locals
        /// </summary>
        private IEnumerable<VariableSymbol> GetSymbolsForLocation(bool getConstants,
            FileLocation location = default)
        {
            var currentScope = GetCurrentScope(location);

            // Symbols from every enclosing scope are listed, inner first, with buses after
            // variables in each scope and hidden symbols dropped.
            var symbols = currentScope.EnumerateUp()
                    .SelectMany(
                        scope => scope.Variables.Concat(scope.Busses),
                        (scope, v) => new { scope, v })
                    .Where(a => !a.v.IsHidden)
                    .Select(a => a.v);

            if (!getConstants)
            {
                symbols = symbols.Where(s => !s.IsConstant);
            }

            return symbols;
        }

        /// <summary>
        /// Gets the symbol table for the current location.
        /// </summary>
        private Scope GetCurrentScope(FileLocation location = default)
        {
            // An empty location means the engine's current paused location.
            if (location.IsEmpty)
            {
                location = m_engine.CurrentLocation;
            }

            var scope = m_symbols.FindScopeForLocation(location);
            // Search up the scopes until we find one up to function level
            return scope.EnumerateUp().FirstOrDefault(s => s.Level <= Visibility.Function);
        }

        /// <summary>
        /// Gets the bus write/read/dir value.  The ideal return type would be StringValue or
        /// IntValue, but since this defines the return type of IXJEaseState which is also used for
        /// the UI as well, it must return DebuggerValue.
        /// </summary>
        public void GetBusValue(string name, out IntValue readValue, out IntValue writeValue,
            out IntValue dirValue)
        {
            var scope = GetCurrentScope();
            var bus = scope.FindBus(name);
            // The bus must be visible at the current scope, although the read itself goes by name
            // only.
            if (bus == null)
            {
                throw new SymbolException($"Pin/bus '{name}' not found");
            }

            m_engine.ReadBus(name, out readValue, out writeValue, out dirValue);
        }
    }
}

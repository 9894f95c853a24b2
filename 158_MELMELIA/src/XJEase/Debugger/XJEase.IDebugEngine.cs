using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>   Interface that represents the debugger engine (i.e. the part that runs a circuit). </summary>
    internal interface IDebugEngine
    {
        /// <summary>   Gets native Process Handle .</summary>
        nint ProcessHandle { get; }

        /// <summary>   Gets a flag indicating whether to break immediately after the process starts. </summary>
        bool BreakImmediately { get; }

        /// <summary>
        /// Gets the current location in the correct format and with character positions that are indexed from the beginning of the line.
        /// </summary>
        FileLocation CurrentLocation { get; }

        /// <summary>   Event emitted when the process has exited. </summary>
        event EventHandler<ProcessExitedEventArgs> ProcessExited;
        /// <summary>   Event emitted for every 'line' of output. </summary>
        event EventHandler<OutputEventArgs> Output;

        /// <summary>   Event emitted when the process is aborting due to a breakpoint being hit. </summary>
        event EventHandler<ValueEventArgs<FileLocation>> Aborting;

        /// <summary>   Starts execution. </summary>
        void Start();

        /// <summary>   Aborts execution. </summary>
        void Abort();

        /// <summary>   Clears the abort flag, so exection can resume after debugger pauses execution . </summary>
        void ClearAbort();

        /// <summary>   Execution has Started/Restarted. </summary>
        void NewSession();

        /// <summary>   Execution completed, for one of the possible reasons. </summary>
        void EndSession();

        /// <summary>   Query if the debugger engine has an instance variable with the given name. </summary>
        /// <param name="name">         The name of the instance variable. </param>
        /// <param name="allowTruncate">Whether to allow truncation of the value read.</param>
        /// <returns>   The value of the variable. </returns>
        DebuggerValue ReadField(string name, bool allowTruncate = true);

        /// <summary>   Query if the debugger engine known a local variable with the given name. </summary>
        /// <param name="name">         The name of the instance variable. </param>
        /// <param name="allowTruncate">Whether to allow truncation of the value read.</param>
        /// <returns>   The value of the variable. </returns>
        DebuggerValue ReadLocal(string name, bool allowTruncate = true);

        /// <summary>   Gets the size of a specific array. </summary>
        /// <param name="name">         The name of the variable. </param>
        /// <param name="local">        True if a local variable, false if not. </param>
        /// <param name="accessPath">   Full pathname of the access file. </param>
        /// <returns>   The size of the array. </returns>
        int ReadArraySize(string name, bool local, IEnumerable<int> accessPath);

        /// <summary>   Read an array's item's value. </summary>
        /// <param name="name">         The name of the variable. </param>
        /// <param name="local">        True if a local variable, false if not. </param>
        /// <param name="accessPath">   Full pathname of the access file. </param>
        /// <param name="allowTruncate">Whether to allow truncation of the value read.</param>
        /// <returns>   Array value. </returns>
        DebuggerValue ReadArrayValue(string name, bool local, IEnumerable<int> accessPath, bool allowTruncate);

        /// <summary>   Gets a bus value. </summary>
        /// <param name="name">     The bus name. </param>
        /// <param name="readValue"> [out] The read value. </param>
        /// <param name="writeValue">[out] The write value. </param>
        /// <param name="dirValue">  [out] The direction value. </param>
        void ReadBus(string name, out IntValue readValue, out IntValue writeValue, out IntValue dirValue);

        /// <summary>   Sets a field's value. </summary>
        /// <remarks>   If there is no room for the value, it is truncated and a warning is emitted. </remarks>
        /// <param name="name">     The field's value. </param>
        /// <param name="value">    The new value. </param>
        void SetField(string name, IXJEaseValue value);

        /// <summary>   Sets a local's value. </summary>
        /// <remarks>   If there is no room for the value, it is truncated and a warning is emitted. </remarks>
        /// <param name="name">     The local's name. </param>
        /// <param name="value">    The new value. </param>
        void SetLocal(string name, IXJEaseValue value);

        /// <summary>   Sets an array item's value. </summary>
        /// <remarks>   If there is no room for the value, it is truncated and a warning is emitted. </remarks>
        /// <param name="name">         The name of the variable. </param>
        /// <param name="local">        True if a local variable, false if a global. </param>
        /// <param name="accessPath">   Full pathname of the access file. </param>
        /// <param name="value">        The new value. </param>
        void SetArrayValue(string name, bool local, IEnumerable<int> accessPath, IXJEaseValue value);

        /// <summary>   Gets the call stack. </summary>
        /// <returns>   The call stack. </returns>
        IEnumerable<CallStackFrame> GetCallStack();

        /// <summary>   Sets the 'current' frame.  </summary>
        /// <param name="frame">    The frame. </param>
        void SetFrame(CallStackFrame frame);
    }
}

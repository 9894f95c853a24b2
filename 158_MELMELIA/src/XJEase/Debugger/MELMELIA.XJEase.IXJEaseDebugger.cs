using System.Collections.Generic;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Debugger
{
    /// <summary>   Interface for an XJEase debugger. </summary>
    public interface IXJEaseDebugger
    {
        /// <summary>   Gets the target process identifier. </summary>
        /// <value> The target process identifier. </value>
        uint TargetProcessId { get; }

        /// <summary>   Gets a value indicating whether a <see cref="SymbolValue"/> is a <see cref="BusValue"/>.  </summary>
        /// <param name="symbolName">   Name of the symbol. </param>
        /// <returns>   True if the symbol is a <see cref="BusValue"/>. False if not. </returns>
        bool SymbolIsBus(string symbolName);

        /// <summary>   Gets the read, write and direction values of a <see cref="BusValue"/>.  </summary>
        /// <param name="busName">      Name of the bus. </param>
        /// <param name="readValue"> [out] The read value. </param>
        /// <param name="writeValue">[out] The write value. </param>
        /// <param name="dirValue">  [out] The direction value. </param>
        void GetBusValue(string busName, out IntValue readValue, out IntValue writeValue, out IntValue dirValue);

        /// <summary>   Gets the call stack. </summary>
        /// <returns>   An enumeration of call stack frame. </returns>
        IEnumerable<CallStackFrame> GetCallStack();

        /// <summary>   Sets the current call stack frame. </summary>
        /// <param name="frame">    The frame. </param>
        void SetFrame(CallStackFrame frame);
    }
}

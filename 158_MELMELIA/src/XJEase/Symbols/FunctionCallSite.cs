/*
 * Records one function call met during compilation: the invocation expression, its source
 * location, an optional device, the call type, and the parameter types of its input and output
 * arguments. A call site starts Unresolved, and MarkResolved later stores the target
 * FunctionSymbol and records whether resolution found errors.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;

using MELMELIA.XJEase.Compilation;
using MELMELIA.ProjectClasses;
using MELMELIA.NetClasses;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Symbols
{
    internal partial class FunctionCallSite
    {
        /// <summary>
        /// Shared empty list used when no argument list is passed, so Inputs and Outputs are never
        /// null.
        /// </summary>
        private static readonly IReadOnlyList<FunctionParameterType> NoParameters =
            Array.Empty<FunctionParameterType>();

        public string FunctionName { get; }
        public CodeMethodInvokeExpression Invocation { get; }

        public FileLocation Location { get; }

        public string DisplayFilename { get; }

        public NCComponent Device { get; }

        public IReadOnlyList<FunctionParameterType> Inputs { get; }

        public IReadOnlyList<FunctionParameterType> Outputs { get; }

        public FunctionCallType Type { get; }

        public enum State
        {
            Unresolved,
            ResolvedWithErrors,
            Resolved
        }

        /// <summary>
        /// Stays Unresolved, the enum's default, until MarkResolved is called.
        /// </summary>
        public State ResolvedState { get; private set; }

        public FunctionCallSite(
            string functionName,
            CodeMethodInvokeExpression invocation,
            FileLocation location,
            List<CodeExpression> inParams,
            List<CodeExpression> outParams,
            FunctionCallType callType,
            string displayFilename = null,
            NCComponent device = null)
        {
            FunctionName = functionName;
            Invocation = invocation;
            Location = location;
            // With no display name given, the file name of the innermost location is used.
            DisplayFilename = displayFilename ?? location.Innermost.FileName;
            Device = device;
            // Each argument expression is converted in order, so Inputs[i] is the type of the i-th
            // input argument.
            Inputs = inParams == null ? NoParameters :
                (IReadOnlyList<FunctionParameterType>)inParams.ConvertAll(
                    p => p.GetFunctionParameterType());
            Outputs = outParams == null ? NoParameters :
                (IReadOnlyList<FunctionParameterType>)outParams.ConvertAll(
                    p => p.GetFunctionParameterType());
            Type = callType;
        }

        /// <summary>
        /// The function is stored whether or not there were errors; hasErrors only chooses between
        /// the two resolved states.
        /// </summary>
        public void MarkResolved(FunctionSymbol function, bool hasErrors)
        {
            Target = function;
            ResolvedState = hasErrors ? State.ResolvedWithErrors : State.Resolved;
        }

        /// <summary>
        /// Returns the generated call text and its location, with the device display name appended
        /// when a device is set.
        /// </summary>
        public override string ToString()
        {
            if (Device == null)
            {
                return $"{Invocation.GenerateCode()} ({Location})";
            }
            return $"{Invocation.GenerateCode()} ({Location}) device={Device.DisplayName}";
        }
    }
}

/*
 * Represents a test function named directly at circuit level, with no device or board. Parse
 * builds one from text that starts with "Circuit". Resolve looks the name up in the project's test
 * function list, records where it was found, and throws ResolveException when it is missing. Write
 * emits the quoted name followed by a semicolon, and equality compares only the function name.
 */
using System;
using MELMELIA.Common.TestCode;
using MELMELIA.Common;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// A test function from the circuit UI.
    /// </summary>
    [TestNoMutate]
    public class RunnerTestFunctionCircuit : RunnerTestFunction
    {
        private readonly string m_function;
        public const string NewSerialNumberFunctionName = "NEW_SERIAL_NUMBER";

        public override string Function
        {
            get { return m_function; }
        }

        public override string DisplayName
        {
            get { return Function; }
        }

        public bool IsNewSerialNumberFunction { get; set; }

        public RunnerTestFunctionCircuit(string function)
        {
            m_function = function;
            // The flag is set once, from a case-sensitive exact match on the name; because it has
            // a public setter, later changes to it are not tied to the name.
            IsNewSerialNumberFunction = function == NewSerialNumberFunctionName;
        }

        public RunnerTestFunctionCircuit(string function, bool resolved)
            : this(function)
        {
            Resolved = resolved;
        }

        public override void Resolve(Project preamble)
        {
            // The location is reset before the lookup, so a failed resolve leaves an empty
            // location rather than the one from a previous successful resolve.
            FunctionLocation = new FileLocation();
            FileLocation location;
            if (preamble.TestFunctions.TestFunctionExists(this, out location))
            {
                Resolved = true;
                ResolveCheck.Error = null;
                FunctionLocation = location;
            }
            else
            {
                Resolved = false;
                throw new ResolveException("Unable to find test function {0}.", Function); 
            }
        }

        public override void Write(WriteContext writer)
        {
            writer.WriteLine("{0};", WriteContext.QuotePreambleName(Function));
        }

        public override void Visit(IRunnerTestFunctionVisitor visitor)
        {
            visitor.VisitCircuitFunction(this);
        }
        
        public static RunnerTestFunction Parse(string description)
        {
            if (description.StartsWith("Circuit"))
            {
                // Everything after the first dot becomes the function name: "Circuit.RESET" gives
                // "RESET" and "Circuit.A.B" gives "A.B". With no dot, IndexOf returns -1 and the
                // whole description is kept, so "Circuit" gives "Circuit".
                string func = description.Substring(description.IndexOf('.') + 1);
                return new RunnerTestFunctionCircuit(func);
            }
            else
            {
                throw new ParseException("Invalid format.");
            }
        }
        
        public static bool operator ==(RunnerTestFunctionCircuit lhs, RunnerTestFunctionCircuit rhs)
        {
            // Both operands are cast to object so that these null checks compare references
            // instead of calling this operator again.
            if ((object)lhs == null && (object)rhs == null)
            {
                return true;
            }
            if ((object)lhs == null || (object)rhs == null)
            {
                return false;
            }

            if (lhs.Function != rhs.Function)
            {
                return false;
            }
            return true;
        }

        public static bool operator !=(RunnerTestFunctionCircuit lhs, RunnerTestFunctionCircuit rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is RunnerTestFunctionCircuit))
            {
                return false;
            }

            return this == (RunnerTestFunctionCircuit)obj;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

using MELMELIA.Preamble;

namespace MELMELIA.XJEase.Symbols
{
    /// <summary>
    /// A function built into XJEase. A call becomes a call of the runtime method CodeName on the
    /// circuit's field TargetFieldName (Io, Jtag, Sys...), or on the circuit itself when that is null.
    /// </summary>
    public class BuiltinFunctionSymbol : FunctionSymbol
    {
        public BuiltinFunctionSymbol(string name, string targetFieldName, string methodName,
            IEnumerable<VariableSymbol> inputs, IEnumerable<VariableSymbol> outputs)
            : base(name, default, Visibility.Global, true, inputs, outputs)
        {
            TargetFieldName = targetFieldName;
            CodeName = methodName;
            IsBuiltIn = true;
        }

        public BuiltinFunctionSymbol(string name, XJEaseCompatVersion compatVersion, string methodName,
            IEnumerable<VariableSymbol> inputs, IEnumerable<VariableSymbol> outputs)
            : this(name, (string)null, methodName, inputs, outputs)
        {
            CompatVersion = compatVersion;
        }

        /// <summary>The circuit field whose method is called, or null for a method of the circuit.</summary>
        public string TargetFieldName { get; }

        /// <summary>The language version a use of the function requires, or null for none.</summary>
        public XJEaseCompatVersion CompatVersion { get; set; }

        /// <summary>Describes the use of the function when it raises the required version; null for the default text.</summary>
        public string CompatDescription { get; set; }

        /// <summary>Where the language first allowed the function: in an expression, or as a statement of either form.</summary>
        public bool OriginallyInExpression { get; set; }
        public bool OriginallyInStatement1 { get; set; }
        public bool OriginallyInStatement2 { get; set; }

        /// <summary>True if the function can be called without an argument list.</summary>
        public bool CanBeBare { get; set; }

        /// <summary>True if the function can be run from a test list.</summary>
        public bool IsTestListFunction { get; set; }
    }
}

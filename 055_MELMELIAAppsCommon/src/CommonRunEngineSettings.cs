using System;
using System.Collections.Generic;
using MELMELIA.Common.XJInteger;
using MELMELIA.ConnectionTest;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// How the applications run test code, set once for the whole process (for example from the
    /// command line): which logs are written, whether full connection test output is kept, the TCK
    /// frequency and the global variables given to every board initialisation runtime.
    /// </summary>
    public static class CommonRunEngineSettings
    {
        public static bool GeneratePlainTextLog { get; set; }

        public static bool GenerateFormattedLog { get; set; }

        public static ConditionalDecision ConnTestFullOutput { get; set; } = ConditionalDecision.Default;

        /// <summary>The TCK frequency every runtime starts at; null leaves the runtime's own.</summary>
        public static Frequency? TckFrequency { get; set; }

        public static IList<GlobalVariableSetting> GlobalVariables { get; } = new List<GlobalVariableSetting>();
    }

    /// <summary>A value given to a global variable of the test code, for every device or for one test device.</summary>
    public sealed class GlobalVariableSetting
    {
        public GlobalVariableSetting(VariableSymbol symbol, GlobalVariableValue value, TestDevice device = null)
        {
            Symbol = symbol;
            Value = value;
            Device = device;
        }

        public VariableSymbol Symbol { get; }

        public GlobalVariableValue Value { get; }

        /// <summary>The test device whose global this is; null for a global of the circuit code.</summary>
        public TestDevice Device { get; }
    }

    /// <summary>An integer or a string value of a global variable.</summary>
    public sealed class GlobalVariableValue
    {
        private readonly IntValue? m_integer;
        private readonly StringValue m_string;

        public GlobalVariableValue(IntValue value)
        {
            m_integer = value;
        }

        public GlobalVariableValue(StringValue value)
        {
            m_string = value;
        }

        /// <summary>Calls the action for the kind of value this is.</summary>
        public void Switch(Action<IntValue> onInteger, Action<StringValue> onString)
        {
            if (m_integer.HasValue)
                onInteger(m_integer.Value);
            else
                onString(m_string);
        }
    }
}

using System;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Config
{
    /// <summary>
    /// A configuration variable which stores its data as a string
    /// </summary>
    public class StringConfigValue : ConfigValue, System.IEquatable<StringConfigValue>
    {
        /// <summary>
        /// The string value of this configuration variable, as a string.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Create a new string configuration value.
        /// </summary>
        /// <param name="reference">The reference to create the configuration variable at</param>
        /// <param name="varName">The variable name of this variable</param>
        /// <param name="value">The string value of this variable</param>
        public StringConfigValue(string reference, string varName, string value) : base(reference, varName)
        {
            Value = value;
        }

        /// <summary>
        /// The printed form is the quoted text from WriteContext.QuoteString, not the raw Value.
        /// </summary>
        public override string OutputFormat => WriteContext.QuoteString(Value);

        public override VariableType Type => VariableType.String;

        public override string ToString()
        {
            string referencePrefix = string.IsNullOrEmpty(Reference) ? "" : Reference + ".";

            return "STRING " + referencePrefix + VariableName + " := " + OutputFormat;
        }

        public override ConfigValue Clone()
        {
            // The copy shares the same string instance. Strings are immutable, and assigning Value
            // on either side does not affect the other.
            return new StringConfigValue(Reference, VariableName, Value);
        }

        public override ConfigValue WithReference(string reference)
        {
            return new StringConfigValue(reference, VariableName, Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as StringConfigValue);
        }

        public bool Equals(StringConfigValue other)
        {
            if (ReferenceEquals(this, other)) { return true; }
            if (other == null) { return false; }
            if (Key != other.Key) { return false; }
            if (Reference != other.Reference) { return false; }
            if (VariableName != other.VariableName) { return false; }
            if (!VariableType.SimpleEqualityComparer.Equals(Type, other.Type)) { return false; }
            // OutputFormat is derived from Value, so this line and the next compare the same data
            // in two forms.
            if (OutputFormat != other.OutputFormat) { return false; }
            if (Value != other.Value) { return false; }
            return true;
        }

        public override int GetHashCode()
        {
            // Hashes the same fields Equals compares, so equal values get equal hashes.
            return HashCode.Combine(Key, Reference, VariableName, VariableType.SimpleEqualityComparer.GetHashCode(Type), OutputFormat, Value);
        }
    }
}

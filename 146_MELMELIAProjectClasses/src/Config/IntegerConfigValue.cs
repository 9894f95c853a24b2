using System;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.ProjectClasses.Config
{
    /// <summary>
    /// A configuration variable which stores its data as an Integer
    /// </summary>
    /// <remarks>
    /// Provides the full functionality of an integer configuration variable, including the ability to be set to an empty value, and to parse boolean values.
    /// </remarks>
    public class IntegerConfigValue : ConfigValue, System.IEquatable<IntegerConfigValue>
    {
        /// <summary>
        /// The number base to use for the output format of this variable.
        /// </summary>
        private enum Base
        {
            /// <summary>
            /// These numbers are passed straight to IntValue.ToString as the radix in OutputFormat,
            /// so they must stay 2, 10 and 16.
            /// </summary>
            Binary = 2,
            Decimal = 10,
            Hex = 16
        }

        /// <summary>
        /// The stored value of this variable. It can be set to <c>null</c>, in which case the variable will be considered empty. See <see cref="SetToEmpty()"/>
        /// </summary>
        private IntValue? m_value;
        /// <summary>
        /// The number base that will be used when the value of this variable is printed. This is only a hint, and can change when the variable is re-set
        /// </summary>
        private Base m_base;

        /// <summary>
        /// Set this variable value to <c>true</c>, in the format "1".
        /// </summary>
        public void SetToTrue()
        {
            m_value = new IntValue(1U);
            m_base = Base.Decimal;
        }

        /// <summary>
        /// Set this variable value to <c>false</c>, in the format "0".
        /// </summary>
        public void SetToFalse()
        {
            m_value = new IntValue(0U);
            m_base = Base.Decimal;
        }

        /// <summary>
        /// Set this variable value to an empty value
        /// </summary>
        public void SetToEmpty()
        {
            // m_base is left as it was. It is only read while a value is present, and every path
            // that stores a value sets it again.
            m_value = null;
        }

        /// <summary>
        /// Attempts to read a string value, and if valid set the value of this variable and return true.
        /// </summary>
        /// <remarks>
        /// This can parse an Integer value (binary, decimal or hex) or a Boolean.
        /// </remarks>
        /// <param name="value">The such value to attempt to parse</param>
        /// <returns><c>true</c> if value was successfully parsed, false otherwise</returns>
        public bool TrySet(string value)
        {
            // The integer parse runs first, so "1" and "0" are stored as integers in decimal. Only
            // text that fails as an integer is tried as "true" or "false". On failure both
            // attempts leave the current value and base unchanged.
            return TrySetInteger(value) || TrySetBool(value);
        }

        public bool TrySetInteger(string value)
        {
            if (!IntValue.TryParseString(value, out IntValue i))
            {
                return false;
            }
            // The base is taken from the original text so the value prints back the way it was
            // written. The prefix test ignores case, so "0X1F" is kept as hex.
            m_value = i;
            if (value.StartsWith("0b", StringComparison.CurrentCultureIgnoreCase))
            {
                m_base = Base.Binary;
            }
            else if (value.StartsWith("0x", StringComparison.CurrentCultureIgnoreCase))
            {
                m_base = Base.Hex;
            }
            else
            {
                m_base = Base.Decimal;
            }
            return true;
        }

        public bool TrySetBool(string value)
        {
            if (!bool.TryParse(value, out bool expValue))
            {
                return false;
            }
            if (expValue)
            {
                SetToTrue();
            }
            else
            {
                SetToFalse();
            }
            return true;
        }

        /// <summary>
        /// Attempts to read a string value, and sets the value of this variable. Throws on failure.
        /// </summary>
        /// <remarks>
        /// This can parse an Integer value (binary, decimal or hex), a boolean
        /// </remarks>
        /// <param name="value">The such value to attempt to parse</param>
        public void Set(string value)
        {
            if (!TrySet(value))
            {
                // TrySet changes nothing on failure, so after this throws the variable still holds
                // its previous value.
                throw new ArgumentException("value must be a valid Integer");
            }
        }

        /// <summary>
        /// Is this value empty
        /// </summary>
        /// <returns><c>true</c> if the variable is empty, false otherwise</returns>
        public bool IsEmpty => !m_value.HasValue;

        /// <summary>
        /// Returns whether this variable holds a zero value
        /// </summary>
        /// <returns><c>true</c> if the value is not empty and zero, <c>false</c> otherwise</returns>
        public bool IsZero => !IsEmpty && m_value.Value.IsZero;

        /// <summary>
        /// Returns the integer value of this variable. 
        /// </summary>
        /// <returns>The integer value or an empty integer if this variable is empty</returns>
        public IntValue GetValue()
        {
            // An empty variable returns default(IntValue), which can't be told apart from a stored
            // default value. Check IsEmpty when the difference matters.
            return m_value.GetValueOrDefault();
        }

        /// <summary>
        /// Factory to retrieve an empty integer config variable
        /// </summary>
        /// <param name="reference">The refence to clone</param>
        /// <param name="varName">The variable name to clone</param>
        /// <returns></returns>
        public static IntegerConfigValue EmptyIntegerConfigValue(string reference, string varName)
        {
            IntegerConfigValue empty = new IntegerConfigValue(reference, varName);
            empty.m_value = null;
            return empty;
        }

        /// <summary>
        /// Create a new integer configuration variable
        /// </summary>
        /// <param name="reference">The reference to create the configuration variable at</param>
        /// <param name="varName">The variable name of this configuration variable</param>
        /// <param name="value">The value of the variable as a string (can be binary, decimal, hex, or a boolean value)</param>
        public IntegerConfigValue(string reference, string varName, string value) : this(reference, varName)
        {
            // Throws ArgumentException when the text is neither an integer nor a boolean.
            Set(value);
        }

        /// <summary>
        /// Create a new integer configuration variable
        /// </summary>
        /// <param name="reference">The reference to create the configuration variable at</param>
        /// <param name="varName">The variable variable name</param>
        /// <param name="value">The value of this variable as an integer</param>
        public IntegerConfigValue(string reference, string varName, ulong value) : this(reference, varName, new IntValue(value))
        {
        }

        /// <summary>
        /// Create a new integer configuration variable
        /// </summary>
        /// <param name="reference">The reference to create the configuration variable at</param>
        /// <param name="varName">The variable variable name</param>
        /// <param name="value">The value of this variable as an integer</param>
        public IntegerConfigValue(string reference, string varName, IntValue value) : this(reference, varName)
        {
            m_value = value;
            m_base = Base.Decimal;
        }

        /// <summary>
        /// Create a new integer configuration variable
        /// </summary>
        /// <param name="reference">The reference to create the configuration variable at</param>
        /// <param name="varName">The variable variable name</param>
        private IntegerConfigValue(string reference, string varName) : base(reference, varName)
        {
        }

        public override string OutputFormat
        {
            get
            {
                // An empty variable prints nothing, so ToString gives "INT name := ".
                if (IsEmpty)
                {
                    return string.Empty;
                }
                string prefix = string.Empty;
                switch (m_base)
                {
                    case Base.Binary:
                        prefix = "0b";
                        break;
                    case Base.Decimal:
                        break;
                    case Base.Hex:
                        prefix = "0x";
                        break;
                }
                // For example, "0b101" parsed earlier prints as "0b" followed by the base-2
                // digits, and "0x1F" prints as "0x" followed by the base-16 digits.
                return prefix + m_value.Value.ToString((int)m_base);
            }
        }

        public override VariableType Type => VariableType.Integer;

        public override string ToString()
        {
            // A null or empty Reference drops the dot, giving "INT name := ..." instead of "INT
            // .name := ...".
            string referencePrefix = string.IsNullOrEmpty(Reference) ? "" : Reference + ".";

            return "INT " + referencePrefix + VariableName + " := " + OutputFormat;
        }

        public override ConfigValue Clone()
        {
            if (IsEmpty)
            {
                // The empty case is built directly because Set is never given the empty output
                // text.
                return EmptyIntegerConfigValue(Reference, VariableName);
            }
            // The copy is rebuilt from the printed text, so the number base carries over: a hex
            // value stays hex. A value set from "true" has already become "1" in decimal.
            return new IntegerConfigValue(Reference, VariableName, OutputFormat);
        }

        public override ConfigValue WithReference(string reference)
        {
            if (IsEmpty)
            {
                return EmptyIntegerConfigValue(reference, VariableName);
            }
            return new IntegerConfigValue(reference, VariableName, OutputFormat);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IntegerConfigValue);
        }

        public bool Equals(IntegerConfigValue other)
        {
            if (ReferenceEquals(this, other)) { return true; }
            if (other == null) { return false; }
            if (Key != other.Key) { return false; }
            if (Reference != other.Reference) { return false; }
            if (VariableName != other.VariableName) { return false; }
            if (!VariableType.SimpleEqualityComparer.Equals(Type, other.Type)) { return false; }
            // This compares the printed form, so the same number in different bases is unequal.
            // For example, 16 set from "16" differs from one set from "0x10".
            if (OutputFormat != other.OutputFormat) { return false; }
            if (m_value != other.m_value) { return false; }
            return true;
        }

        public override int GetHashCode()
        {
            // Uses the same fields as Equals, and compares Type through the same comparer, so
            // equal values always get equal hashes.
            return HashCode.Combine(Key, Reference, VariableName, VariableType.SimpleEqualityComparer.GetHashCode(Type), OutputFormat, m_value);
        }
    }
}

using System;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.ProjectClasses.Config
{
    /// <summary>
    /// Base class for the type of a Config Variable
    /// </summary>
    public class VariableType : IEquatable<VariableType>
    {
        /// <summary>
        /// Type name strings for code that needs to refer to the variable type by name.
        /// </summary>
        public static class Names
        {
            /// <summary>The result of <see cref="VariableType.ToString"/> for <see cref="VariableType.Integer"/> </summary>
            public const string Integer = "INT";
            /// <summary>The result of <see cref="VariableType.ToString"/> for <see cref="VariableType.Boolean"/> </summary>
            public const string Boolean = "BOOLEAN";
            /// <summary>The result of <see cref="VariableType.ToString"/> for <see cref="VariableType.String"/> </summary>
            public const string String = "STRING";
            /// <summary>The result of <see cref="VariableType.ToString"/> for <see cref="VariableType.FileName"/> </summary>
            public const string FileName = "FILENAME";
            // these are not used in variable types, do not appear in the main type list, and this library shouldn't have to know about them
            public const string IntegerEnum = "ENUM<INT>";
            public const string StringEnum = "ENUM<STRING>";
        }

        /// <summary>
        /// A human readable name for the type if we encounter it in an unexpected context
        /// </summary>
        private readonly string m_name;

        /// <summary>
        /// The base type of this variable. For a base type, return this.
        /// </summary>
        public VariableType BaseType { get; }

        /// <summary>
        /// The value of this type as would be written in a source file
        /// </summary>
        public string OutputFormat { get; protected set; }

        /// <summary>
        /// A singleton <see cref="SimpleVariableTypeEqualityComparer"/> instance for comparing variable types
        /// </summary>
        public static SimpleVariableTypeEqualityComparer SimpleEqualityComparer { get { return SimpleVariableTypeEqualityComparer.Instance; } }

        /// <summary>
        /// Constructor for root types
        /// </summary>
        private VariableType(string name)
        {
            m_name = name;
            // A root type is its own base. The GetHashCode and IsValidValue checks rely on this.
            BaseType = this;
            OutputFormat = name;
        }

        /// <summary>
        /// Constructor for derived subtypes
        /// </summary>
        protected internal VariableType(string name, VariableType baseType)
        {
            // The static Boolean and FileName below pass Integer and String as their base. Static
            // initializers run in textual order, so those two must stay declared first, or a null
            // base is stored.
            m_name = name;
            BaseType = baseType;
            OutputFormat = name;
        }

        /// <summary>
        /// Visitor pattern accept method. Override this if you create new classes derived from VariableType.
        /// </summary>
        /// <param name="visitor">The visitor to visit this Variable with</param>
        /// <param name="variable">The Variable that was used to create this type</param>
        protected internal virtual void Accept(IVariableListVisitor visitor, Variable variable)
        {
            // == is not overloaded here, so these are reference comparisons against the four
            // static instances. Any other type matches none of them and visits nothing unless it
            // overrides this method.
            if (this == Boolean)
            {
                visitor.VisitBoolean(variable);
            }
            else if (this == FileName)
            {
                visitor.VisitFileName(variable);
            }
            else if (this == Integer)
            {
                visitor.VisitInteger(variable);
            }
            else if (this == String)
            {
                visitor.VisitString(variable);
            }
        }

        /// <summary>
        /// Is the value of the right kind for this type: an integer value for integer based types, a string otherwise
        /// </summary>
        /// <param name="newValue">The value to test</param>
        /// <returns><c>true</c> if the value suits this type, <c>false</c> otherwise</returns>
        public virtual bool IsValidValue(object newValue)
        {
            // Only the direct base is tested. BaseType must be the Integer instance itself, which
            // holds for Integer and Boolean.
            if (this.BaseType == Integer)
            {
                return newValue is IntValue;
            }
            else
            {
                return newValue is string;
            }
        }

        /// <summary>
        /// Get the human readable name of this type.
        /// </summary>
        /// <returns>The human readable name of this type</returns>
        public override string ToString()
        {
            return m_name;
        }

        public override bool Equals(object other) => Equals(other as VariableType);

        public virtual bool Equals(VariableType other)
        {
            // Types with the same name and output format but different bases are unequal.
            return other != null && this.OutputFormat == other.OutputFormat && this.m_name == other.m_name && SimpleEqualityComparer.Equals(this.BaseType, other.BaseType);
        }

        /// <summary>
        /// A root type's BaseType is the type itself. Hashing it would call this method again
        /// without end, so null stands in for it.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(OutputFormat, m_name, (ReferenceEquals(BaseType, this) ? null : BaseType));

        /// <summary>
        /// A config value that represents an Integer value
        /// </summary>
        public static readonly VariableType Integer = new VariableType(Names.Integer);
        /// <summary>
        /// A config value that represents an Boolean value. It will internally store a number
        /// </summary>
        public static readonly VariableType Boolean = new VariableType(Names.Boolean, Integer);
        /// <summary>
        /// A config value that represents an String value
        /// </summary>
        public static readonly VariableType String = new VariableType(Names.String);
        /// <summary>
        /// A config value that represents an FileName value. This is special as it will be printed with back slashes instead of forward slashes to be compatible with existing files
        /// </summary>
        public static readonly VariableType FileName = new VariableType(Names.FileName, String);
    }
}

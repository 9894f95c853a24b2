using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses.Config
{
    /// <summary>
    /// Represents a variable in a configuration or summary file
    /// </summary>
    public class Variable : IHasKey, System.IEquatable<Variable>
    {
        private string m_description = string.Empty;
        private string m_help = string.Empty;
        /// <summary>
        /// Condition.Empty serves as "no condition", and HasCondition compares against it. Null is
        /// rejected by the setter.
        /// </summary>
        private Condition m_condition = ProjectClasses.Config.Condition.Empty;
        private ConfigValue m_default;

        /// <summary>
        /// The index of the variable. This is the unique identifier that will keep it's setting across different revisions of the same config file.
        /// </summary>
        /// <remarks>
        /// An index of -1 references an unset variable. This is the default index of all variables unless otherwise specified. This index must be unique
        /// </remarks>
        private int m_index = -1;

        /// <summary>
        /// Key to allow collection classes
        /// </summary>
        public string Key => Name;

        /// <summary>
        /// The full reference of this config variable
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The type of this config variable
        /// </summary>
        public VariableType Type { get; private set; }

        /// <summary>
        /// The description for this config variable
        /// </summary>
        /// <exception cref="System.ArgumentNullException">If value is set to <see langword="null"/> </exception>
        public string Description
        {
            get => m_description;
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                m_description = value;
            }
        }

        /// <summary>
        /// The help for this variable
        /// </summary>
        /// <exception cref="System.ArgumentNullException">If value is set to <see langword="null"/> </exception>
        public string Help
        {
            get => m_help;
            set
            {

                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                m_help = value;
            }
        }

        /// <summary>
        /// Condition that must be met before this variable is processed
        /// </summary>
        /// <exception cref="System.ArgumentNullException">If value is set to <see langword="null"/> </exception>
        public Condition Condition
        {
            get => m_condition;
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException();
                }
                m_condition = value;
            }
        }

        /// <summary>
        /// Do we have a condition that needs to be passed?
        /// </summary>
        public bool HasCondition => !Condition.Equals(ProjectClasses.Config.Condition.Empty);

        /// <summary>
        /// The default value of this config variable. Can be null.
        /// </summary>
        /// <exception cref="System.ArgumentException">If the default value name is not equal to the variable name</exception>
        public ConfigValue Default
        {
            get => m_default;
            set
            {
                // Null is accepted and clears the default.
                bool goodValue = true;
                if (value != null)
                {
                    // The value's VariableName must match this variable's Name exactly.
                    if (value.VariableName != Name)
                    {
                        goodValue = false;
                    }
                    else if (Type.BaseType == VariableType.String)
                    {
                        StringConfigValue svalue = value as StringConfigValue;
                        goodValue = svalue != null && Type.IsValidValue(svalue.Value);
                    }
                    else
                    {
                        // Every other type, Integer and Boolean, needs an IntegerConfigValue. An
                        // empty one passes because GetValue still returns an IntValue.
                        IntegerConfigValue ivalue = value as IntegerConfigValue;
                        goodValue = ivalue != null && Type.IsValidValue(ivalue.GetValue());
                    }
                }
                if (!goodValue)
                {
                    // A rejected assignment keeps the previous default.
                    throw new System.ArgumentException(string.Format("Default value of {0} is invalid", Name));
                }
                m_default = value;
            }
        }

        /// <summary>
        /// Is there a default value for this config variable
        /// </summary>
        public bool HasDefault => (m_default != null);

        /// <summary>
        /// The unique index for this config variable
        /// </summary>
        /// <exception cref="System.InvalidOperationException">if index is already set</exception>
        public int Index
        {
            get => m_index;
            set
            {
                // -1 means unset, so the index can be set only once. Setting it to -1 leaves it
                // settable, and a second set throws even with the same value.
                if (m_index != -1)
                {
                    throw new System.InvalidOperationException(string.Format("Index of variable {0} already set", Name));
                }
                m_index = value;
            }
        }

        /// <summary>
        /// Create a configuration variable
        /// </summary>
        /// <param name="name">The reference to create the configuration variable at</param>
        /// <param name="type">The type of the configuration variable</param>
        /// <exception cref="System.ArgumentNullException">If any parameter is set to null</exception>
        /// <exception cref="System.ArgumentException">if <c>name.Length</c> is 0</exception>
        public Variable(string name, VariableType type)
        {
            if (name == null)
            {
                throw new System.ArgumentNullException(nameof(name));
            }
            if (name.Length == 0)
            {
                throw new System.ArgumentException("Zero length variable name is invalid");
            }
            if (type == null)
            {
                throw new System.ArgumentNullException(nameof(type));
            }
            Name = name;
            Type = type;
        }

        /// <summary>
        /// Accept a visitor which can visit this configuration variable specifically.
        /// </summary>
        /// <param name="visitor">The visitor</param>
        public void Accept(IVariableListVisitor visitor)
        {
            Type.Accept(visitor, this);
        }

        /// <summary>
        /// Gets the type name of the Variable and the reference name
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uses the type's name, for example "BOOLEAN a.b".
            return string.Format("{0} {1}", Type, Name);
        }


        /// <summary>
        /// Clone this variable.
        /// <para>
        /// Note that Index can be left unset by passing false as the parameter. This can prevent errors from repeated indexes in instantiations
        /// </para>
        /// </summary>
        /// <param name="cloneIndex">Whether to clone the index</param>
        /// <returns>A clone of this variable</returns>
        public Variable Clone(bool cloneIndex = true)
        {
            // Condition and Default are copied by reference, so the clone shares those objects.
            // Default is checked again by its setter and passes, because Name and Type are the
            // same.
            Variable clone = new Variable(Name, Type)
            {
                Condition = Condition,
                Default = Default,
                Description = Description,
                Help = Help
            };

            // With false the clone keeps -1, so it can be given its own unique index later.
            if (cloneIndex)
            {
                clone.Index = Index;
            }
            return clone;
        }

        public override bool Equals(object obj) => Equals(obj as Variable);

        public bool Equals(Variable other)
        {
            if (ReferenceEquals(this, other)) { return true; }
            // Index is not part of equality. Two variables differing only in index are equal.
            return other != null && Name.Equals(other.Name) && Type.Equals(other.Type) && Description.Equals(other.Description) && Help.Equals(other.Help) && Condition.Equals(other.Condition) && (Default?.Equals(other.Default) ?? other.Default == null);
        }

        /// <summary>
        /// Uses the same fields as Equals, with Index left out to match.
        /// </summary>
        public override int GetHashCode() => System.HashCode.Combine(Name, Type, Description, Help, Condition, Default);
    }
}

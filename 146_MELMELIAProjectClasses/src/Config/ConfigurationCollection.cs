using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses.Config
{
    /// <summary>
    /// The configuration variables a device file declares (keyed by name), with the default
    /// values it gives for particular part numbers.
    /// </summary>
    public class ConfigurationCollection : IEnumerable<Variable>, IEquatable<ConfigurationCollection>
    {
        private readonly StringKeyCollection<Variable> m_variables = new StringKeyCollection<Variable>();
        private readonly List<PartSpecificDefaultsSet> m_partSpecificDefaults = new List<PartSpecificDefaultsSet>();

        public int Count => m_variables.Count;

        public Variable this[string name] => m_variables[name];

        public IEnumerable<PartSpecificDefaultsSet> PartSpecificDefaults => m_partSpecificDefaults;

        public void Add(Variable variable) => m_variables.Add(variable);

        public void Clear()
        {
            m_variables.Clear();
            m_partSpecificDefaults.Clear();
        }

        /// <summary>
        /// Replaces the part-specific defaults. A default naming an unknown variable, or a value
        /// of the wrong kind for its variable, is reported and leaves its set out.
        /// </summary>
        public List<Error> SetDefaults(IEnumerable<PartSpecificDefaultsSet> defaultsSets)
        {
            var errors = new List<Error>();
            m_partSpecificDefaults.Clear();
            foreach (PartSpecificDefaultsSet set in defaultsSets)
            {
                bool valid = true;
                foreach (ConfigValue value in set.DefaultValues)
                {
                    Variable variable = m_variables[value.VariableName];
                    if (variable == null)
                    {
                        errors.Add(new Error($"Default value given for unknown configuration variable {value.VariableName}."));
                        valid = false;
                    }
                    else if (!value.Type.Equals(variable.Type) && !value.Type.Equals(variable.Type.BaseType))
                    {
                        errors.Add(new Error($"Default value {value.OutputFormat} is not valid for configuration variable {value.VariableName}."));
                        valid = false;
                    }
                }
                if (valid)
                {
                    m_partSpecificDefaults.Add(set);
                }
            }
            return errors;
        }

        /// <summary>The default values of the variables that have one, in variable order.</summary>
        public IEnumerable<ConfigValue> GetDefaults() => m_variables.Where(v => v.HasDefault).Select(v => v.Default);

        public bool HasVariableHelpOrDefaults() =>
            m_variables.Any(v => v.Help.Length > 0 || v.HasDefault) || m_partSpecificDefaults.Count > 0;

        public bool HasComplexConditions() => m_variables.Any(v => v.HasCondition && !v.Condition.IsSimple);

        public bool Equals(ConfigurationCollection other)
        {
            if (other == null || Count != other.Count)
                return false;
            return m_variables.All(v => v.Equals(other.m_variables[v.Key]))
                   && m_partSpecificDefaults.SequenceEqual(other.m_partSpecificDefaults);
        }

        public override bool Equals(object obj) => Equals(obj as ConfigurationCollection);

        public override int GetHashCode() => Count;

        public IEnumerator<Variable> GetEnumerator() => m_variables.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Default configuration values that apply to the parts whose part number (or description or
    /// value) matches one of the set's part numbers.
    /// </summary>
    public class PartSpecificDefaultsSet : IEquatable<PartSpecificDefaultsSet>
    {
        private readonly Dictionary<string, string> m_partNumbers = new Dictionary<string, string>();
        private readonly StringKeyCollection<ConfigValue> m_defaultValues = new StringKeyCollection<ConfigValue>();

        /// <summary>Part number to its description (empty when none was given).</summary>
        public IReadOnlyDictionary<string, string> PartNumbers => m_partNumbers;

        /// <summary>The set's values, by variable name (null for a variable the set gives no value).</summary>
        public ReadOnlyStringKeyCollection<ConfigValue> DefaultValues => m_defaultValues.AsReadOnly();

        /// <exception cref="ArgumentException">The part number is already in the set.</exception>
        public void AddPartNumber(string partNumber, string description)
        {
            if (m_partNumbers.ContainsKey(partNumber))
                throw new ArgumentException($"Part number {partNumber} is listed more than once.");
            m_partNumbers.Add(partNumber, description ?? "");
        }

        /// <exception cref="ArgumentException">A variable is given more than one default.</exception>
        public void AddDefaultValues(IEnumerable<ConfigValue> values)
        {
            foreach (ConfigValue value in values)
            {
                if (m_defaultValues.ContainsKey(value.Key))
                    throw new ArgumentException($"Configuration variable {value.VariableName} has more than one default value.");
                m_defaultValues.Add(value);
            }
        }

        public PartSpecificDefaultsSet Clone()
        {
            var clone = new PartSpecificDefaultsSet();
            foreach (var pair in m_partNumbers)
                clone.m_partNumbers.Add(pair.Key, pair.Value);
            clone.m_defaultValues.AddRange(m_defaultValues.Select(v => v.Clone()));
            return clone;
        }

        public bool Equals(PartSpecificDefaultsSet other) =>
            other != null
            && m_partNumbers.Count == other.m_partNumbers.Count
            && m_partNumbers.All(p => other.m_partNumbers.TryGetValue(p.Key, out var d) && d == p.Value)
            && m_defaultValues.Select(v => v.OutputFormat).SequenceEqual(other.m_defaultValues.Select(v => v.OutputFormat));

        public override bool Equals(object obj) => Equals(obj as PartSpecificDefaultsSet);

        public override int GetHashCode() => m_partNumbers.Count;
    }
}

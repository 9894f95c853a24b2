/*
 * Holds a BOM parameter's name, type, source and value, where the value is either given at once or
 * produced by a factory on first read and then kept. Names are always interned; values only when
 * the type is String.
 */
namespace Melnotro.BOM.Repository
{
    using System;
    using BOM.Schema;

    internal sealed class RepositoryParameter : IBomRepositoryParameter
    {
        private string name;
        private string value;
        private Func<string> valueFactory;
        private BomParameterType type;
        private BomParameterSource source;

        /// <summary>
        /// Copies name, value and kind straight from the workspace parameter.
        /// </summary>
        public RepositoryParameter(RT_Workspace.IParameter parameter, BomParameterSource source = BomParameterSource.None)
            : this(parameter.DM_Name(), parameter.DM_Value(), parameter.DM_Kind().ToBomParameterType(), source)
        {
        }

        /// <summary>
        /// Takes name and kind from the workspace parameter but the value from variedValue.
        /// </summary>
        public RepositoryParameter(RT_Workspace.IParameter parameter, string variedValue, BomParameterSource source = BomParameterSource.None)
            : this(parameter.DM_Name(), variedValue, parameter.DM_Kind().ToBomParameterType(), source)
        {
        }

        public RepositoryParameter(string name, string value, BomParameterType type, BomParameterSource source = BomParameterSource.None)
        {
            Initialize(name, type, source);
            SetValue(value);
        }

        public RepositoryParameter(string name, Func<string> valueFactory, BomParameterType type, BomParameterSource source = BomParameterSource.None)
        {
            Initialize(name, type, source);
            SetValue(valueFactory);
        }

        public string Name => name;

        public string Value => GetValue();

        public BomParameterType Type => type;

        public BomParameterSource Source => source;

        private void Initialize(string name, BomParameterType type, BomParameterSource source)
        {
            this.name = name.Intern();
            this.type = type;
            this.source = source;
        }

        private void SetValue(string value)
        {
            this.value = InternValue(value);
            valueFactory = null;
        }

        private void SetValue(Func<string> valueFactory)
        {
            value = null;
            // Wraps the factory so a lazily produced value gets the same interning as one passed
            // directly.
            this.valueFactory = () => InternValue(valueFactory());
        }

        private string InternValue(string value)
        {
            if (value == null)
            {
                return value;
            }

            // Intern only string values.
            return type == BomParameterType.String ? value.Intern() : value;
        }

        /// <summary>
        /// The first read runs the factory, stores its result and drops the factory, so later reads
        /// return the stored value; if the factory throws, it stays set and the next read tries
        /// again.
        /// </summary>
        private string GetValue()
        {
            string result;

            if (valueFactory != null)
            {
                result = valueFactory();
                value = result;
                valueFactory = null;
            }
            else
            {
                result = value;
            }

            return result;
        }
    }
}

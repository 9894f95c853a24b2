/*
 * Holds one schematic parameter's name, its value texts, its type and its read-only state as a
 * plain mutable record. Copy duplicates an entry field by field, which ImplementationData uses to
 * build separate parameter dictionaries.
 */
using Rt_Schematic;

namespace SimModel.DataModels.ImplementationsData
{
    /// <summary>
    /// Model object for a parameter found in a source schematic (usually a library).
    /// </summary>
    public class ParameterData
    {
        public ParameterData()
        {
            // New instances are string-typed, carry no read-only state, are not component
            // parameters and have empty text fields.
            ParameterType = TParameterType.eParameter_String;
            ReadOnlyState = TParameter_ReadOnlyState.eParameter_None;
            IsComponentParameter = false;
        }

        public string Name { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
        public string DefaultValue { get; set; } = string.Empty;
        public string InitialValue { get; set; } = string.Empty;
        public TParameterType ParameterType { get; set; }
        public TParameter_ReadOnlyState ReadOnlyState { get; set; }
        public bool IsComponentParameter { get; set; }

        /// <summary>
        /// A null source leaves this object unchanged. Otherwise every field is assigned, so the
        /// target then matches the source. The strings are shared, but they are immutable, so that
        /// is harmless.
        /// </summary>
        public void Copy(ParameterData parameterToCopy)
        {
            if (parameterToCopy != null)
            {
                Name = parameterToCopy.Name;
                Value = parameterToCopy.Value;
                DefaultValue = parameterToCopy.DefaultValue;
                InitialValue = parameterToCopy.InitialValue;
                ParameterType = parameterToCopy.ParameterType;
                ReadOnlyState = parameterToCopy.ReadOnlyState;
                IsComponentParameter = parameterToCopy.IsComponentParameter;
            }
        }
    }
}

using System;

namespace PartSource.Interface.Data
{
    /// <summary>
    /// Name and value pair; Value is text even for numbers.
    /// </summary>
    public class ParameterItem : ICloneable
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the value unit.
        /// </summary>
        /// <value>
        /// The value unit.
        /// it's optional
        /// </value>
        public string ValueUnit { get; set; }

        /// <summary>
        /// All fields are strings, so a shallow copy is a full copy.
        /// </summary>
        public object Clone()
        {
            return new ParameterItem
            {
                Name = Name,
                Value = Value,
                ValueUnit = ValueUnit
            };
        }
    }
}

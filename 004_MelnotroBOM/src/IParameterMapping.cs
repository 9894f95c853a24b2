using System;

namespace Melnotro.BOM
{
    /// <summary>
    /// A values holder that wraps object type and enable simplified value access.
    /// </summary>
    public interface IParameterMapping
    {
        /// <summary>
        /// Sets value and updates type.
        /// </summary>
        void SetValue<T>(T value);

        /// <summary>
        /// Gets value without conversion.
        /// </summary>
        /// <exception cref="InvalidCastException">Type mismatch.</exception>
        T GetValue<T>();
    }
}

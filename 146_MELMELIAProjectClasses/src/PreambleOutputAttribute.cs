using System;

// Stops a FxCop warning due to doc comment being badly parsed
#pragma warning disable 1591

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Member attribute used to associate preamble output text with an enum value
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    internal sealed class PreambleOutputAttribute : Attribute
    {
        /// <summary>
        /// Null for this property is later treated by GetPreambleText as if the attribute were
        /// missing.
        /// </summary>
        public string Text { get; }

        public PreambleOutputAttribute(string text)
        {
            Text = text;
        }
    }
}

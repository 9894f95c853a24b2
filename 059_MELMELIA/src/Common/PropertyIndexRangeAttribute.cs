using System;

namespace MELMELIA.Common
{
    /// <summary>
    /// Indicates that valid range of indexes allowed for a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyIndexRangeAttribute : System.Attribute
    {
        public int Minimum { get; private set; }
        public int Maximum { get; private set; }

        /// <summary>
        /// Bounds are stored as given. Nothing here checks that minimum ≤ maximum.
        /// </summary>
        public PropertyIndexRangeAttribute(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
    }
}

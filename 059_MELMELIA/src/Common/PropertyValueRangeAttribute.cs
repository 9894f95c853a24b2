/*
 * Marks a property with minimum and maximum integers for its numeric value; the attribute itself
 * only stores them and checks neither.
 */
using System;

namespace MELMELIA.Common
{
    /// <summary>
    /// Indicate range for a numeric property value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyValueRangeAttribute : System.Attribute
    {
        public int Minimum { get; private set; }
        public int Maximum { get; private set; }
        public PropertyValueRangeAttribute(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
    }
}

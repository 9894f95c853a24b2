/*
 * Marker attribute for properties, allowed once per property, that carries no data of its own.
 */
using System;

namespace MELMELIA.Common
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class ExcludeFromPropertyTesterAttribute : Attribute
    {
        public ExcludeFromPropertyTesterAttribute()
        {
        }
    }
}

using System;

namespace MELMELIA.Controls
{
    /// <summary>Marks a control class that the forms designer cannot create (no render test either).</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class NonDesignableAttribute : Attribute
    {
    }
}

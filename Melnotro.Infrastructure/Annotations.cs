using System;

namespace Melnotro.Infrastructure.Annotations
{
    /// <summary>Marks a parameter, field or return value that is never null (a hint to analysers; no check is made).</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.ReturnValue)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}

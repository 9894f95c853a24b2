/*
 * Attribute allowed only on methods; it tags a method with a function name kept unchanged in a
 * public read-only field.
 */
using JetBrains.Annotations;
using System;

#nullable enable

namespace MELMELIA.XJEase.Target
{
    [PublicAPI]
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class XJEaseCodeAttribute : Attribute
    {
        public readonly string FunctionName;

        public XJEaseCodeAttribute(string functionName)
        {
            FunctionName = functionName;
        }
    }
}

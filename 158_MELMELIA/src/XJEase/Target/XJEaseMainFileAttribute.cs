/*
 * Attribute allowed only on classes; it tags a class with a filename kept unchanged in a public
 * read-only field.
 */
using JetBrains.Annotations;

using System;

#nullable enable

namespace MELMELIA.XJEase.Target
{
    [PublicAPI]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class XJEaseMainFileAttribute : Attribute
    {
        public readonly string Filename;

        public XJEaseMainFileAttribute(string filename)
        {
            Filename = filename;
        }
    }
}

/*
 * Holds a test's display name, which the XJLinkTestItem constructor requires.
 */
using System;

namespace MELMELIA.Hwif.XJLinkTest
{
    internal sealed class XJLinkTestNameAttribute : Attribute
    {
        public readonly string Name;

        public XJLinkTestNameAttribute(string name)
        {
            Name = name;
        }
    }
}

/*
 * Marks an enum field with the Licence value that GetLicence reads back, defaulting to
 * Licence.None.
 */
using System;

namespace MELMELIA.Controls.ThirdParty
{
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class ComponentLicenceAttribute : Attribute
    {
        public Licence Licence { get; }

        public ComponentLicenceAttribute(Licence licence) => Licence = licence;
    }
}

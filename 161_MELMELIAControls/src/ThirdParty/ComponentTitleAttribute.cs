/*
 * Gives an enum field a display title; the RTF output sorts by it and skips untitled fields.
 */
using System;

namespace MELMELIA.Controls.ThirdParty
{
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class ComponentTitleAttribute : Attribute
    {
        public string Title { get; }
        
        public ComponentTitleAttribute(string title) => Title = title;
    }
}

/*
 * Lets each BoardType enum field carry one short name through an attribute. An extension method
 * reads it back, returning the attribute's Name, or null when that value's field has no such
 * attribute.
 */
using System;
using MELMELIA.Reflection;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// Return the short name string attribute for a specific BoardType value 
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ExternalBoardShortNameAttribute : Attribute
    {
        public string Name;

        public ExternalBoardShortNameAttribute(string name)
        {
            Name = name;
        }
    }


    public static class ExternalBoardShortNameAttributeExtensions
    {
        public static string GetExternalBoardShortNameAttribute(this MELMELIA.NetClasses.BoardType boardType)
        {
            var strDR = boardType.GetAttribute<ExternalBoardShortNameAttribute>();
            return strDR != null ? strDR.Name : null;
        }
    }
}

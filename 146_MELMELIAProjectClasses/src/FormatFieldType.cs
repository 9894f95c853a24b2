/*
 * Reads the optional FormatFieldStringAttribute on FormatFieldType enum members to get each
 * field's token name, label and description, falling back to the member name when the attribute or
 * a property is absent.
 */
using System;
using MELMELIA.Reflection;

namespace MELMELIA.ProjectClasses
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class FormatFieldStringAttribute : Attribute
    {
        public string? FieldName { get; set; }
        public string? Label { get; set; }
        public string? Description { get; set; }
    }

    //Describes how a field should be formatted when dynamically inserted into log file names and headings
    public static class FormatFieldTypeExtensions
    {
        public static string GetFieldName(this FormatFieldType ff)
        {
            FormatFieldStringAttribute? attribute = ff.GetAttribute<FormatFieldStringAttribute>();
            return attribute?.FieldName ?? ff.ToString();
        }

        public static string GetLabel(this FormatFieldType ff)
        {
            FormatFieldStringAttribute? attribute = ff.GetAttribute<FormatFieldStringAttribute>();
            // Label falls back to FieldName before the member name, whereas GetDescription falls
            // straight back to the member name.
            return attribute?.Label ?? attribute?.FieldName ?? ff.ToString();
        }

        public static string GetFormattedName(this FormatFieldType ff)
        {
            // For a member named Project with no attribute this yields "%{Project}", the token
            // form used in LoggingInfo's default file name format.
            return "%{" + GetFieldName(ff) + "}";
        }

        public static string GetDescription(this FormatFieldType ff)
        {
            FormatFieldStringAttribute? attribute = ff.GetAttribute<FormatFieldStringAttribute>();
            return attribute?.Description ?? ff.ToString();
        }
    }
}

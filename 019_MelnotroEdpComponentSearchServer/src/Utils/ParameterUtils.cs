using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Common;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.Model;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Utils
{
    /// <summary>
    /// Names of the search index fields. System fields (SearchFields) are the name followed by the
    /// system field code; parameters are the name followed by the parameter field code, with every
    /// character other than an ASCII letter or digit written as "_xHHHH_"; a typed parameter puts
    /// "_T@x^" and its type GUID between name and code. Some system fields are shown under a name
    /// of their own (e.g. Comment as "Name").
    /// </summary>
    public static class ParameterUtils
    {
        public const string ParameterFieldCode = "DD420E8DDD8B445E911A0601BB2B6D53";

        private static readonly Regex EncodedCharacter = new Regex("_x([0-9A-Fa-f]{4})_", RegexOptions.Compiled);

        private static readonly KeyValuePair<string, string>[] DisplayedSystemFields =
        {
            new KeyValuePair<string, string>(SearchFields.Comment, "Name"),
            new KeyValuePair<string, string>(SearchFields.Description, "Description"),
            new KeyValuePair<string, string>(SearchFields.ComponentType, "Component Type"),
            new KeyValuePair<string, string>(SearchFields.LifeCycle, "Revision State"),
            new KeyValuePair<string, string>(SearchFields.RevisionId, "Revision ID"),
            new KeyValuePair<string, string>(SearchFields.FolderFullPath, "Folder"),
            new KeyValuePair<string, string>(SearchFields.Folder, "Folder"),
            new KeyValuePair<string, string>(SearchFields.SubmitDate, "Release Date"),
            new KeyValuePair<string, string>(SearchFields.ReleaseDate, "Release Date"),
            new KeyValuePair<string, string>(SearchFields.CreatedBy, "Created By"),
        };

        private static HashSet<string> systemFields;
        private static Dictionary<string, string> displayNameByField;
        private static Dictionary<string, string> fieldByDisplayName;

        /// <summary>
        /// Builds the tables of system fields and their display names (done on first use anyway).
        /// </summary>
        public static void InitParameterUtils()
        {
            if (systemFields != null)
            {
                return;
            }

            var fields = new HashSet<string>(
                typeof(SearchFields).GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Where(f => f.IsLiteral && f.FieldType == typeof(string))
                    .Select(f => (string)f.GetRawConstantValue()),
                StringComparer.OrdinalIgnoreCase)
            {
                SearchConditionExtensions.SoftDeletedField
            };

            var displayNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var fieldNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in DisplayedSystemFields)
            {
                displayNames[pair.Key] = pair.Value;
                if (!fieldNames.ContainsKey(pair.Value))
                {
                    fieldNames[pair.Value] = pair.Key;
                }
            }

            displayNameByField = displayNames;
            fieldByDisplayName = fieldNames;
            systemFields = fields;
        }

        public static bool IsSystemField(string name)
        {
            InitParameterUtils();
            return name != null && systemFields.Contains(name);
        }

        /// <summary>
        /// The index field of a system field or (typed) parameter. A name that already is an index
        /// field (e.g. the name of a facet) is given as it is.
        /// </summary>
        public static string EncodeVaultParamName(this string name, string type = "")
        {
            if (name != null && (name.EndsWith(IndexFields.TextFieldCode, StringComparison.OrdinalIgnoreCase) || name.EndsWith(ParameterFieldCode, StringComparison.OrdinalIgnoreCase)))
            {
                return name;
            }

            if (string.IsNullOrEmpty(type) && IsSystemField(name))
            {
                return name + IndexFields.TextFieldCode;
            }

            var field = string.IsNullOrEmpty(type) ? name : name + VaultTypedParameterFieldHelper.TypedMark + type;
            return (field + ParameterFieldCode).ToHexEncodedSpecialChars();
        }

        /// <summary>
        /// The name of an index field: characters decoded and the field code removed.
        /// </summary>
        public static string DecodeVaultParamName(string field)
        {
            var name = EncodedCharacter.Replace(field ?? string.Empty, m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            foreach (var code in new[] { IndexFields.TextFieldCode, ParameterFieldCode })
            {
                if (name.Length > code.Length && name.EndsWith(code, StringComparison.OrdinalIgnoreCase))
                {
                    return name.Substring(0, name.Length - code.Length);
                }
            }

            return name;
        }

        /// <summary>
        /// Parameters are shown; system fields only when they have a display name.
        /// </summary>
        public static bool IsDisplayed(this string name)
        {
            InitParameterUtils();
            return !IsSystemField(name) || displayNameByField.ContainsKey(name);
        }

        public static string GetDisplayName(string name)
        {
            InitParameterUtils();
            return name != null && displayNameByField.TryGetValue(name, out var displayName) ? displayName : name;
        }

        public static ComponentParameter GetDisplayName(ComponentParameter parameter)
        {
            return new ComponentParameter(GetDisplayName(parameter.Name), parameter.Id, parameter.Value, parameter.Unit);
        }

        /// <summary>
        /// The index field behind a column: a system field shown under that name, else the
        /// parameter of that name.
        /// </summary>
        public static string GetFieldNameByDisplayName(string displayName)
        {
            InitParameterUtils();
            return displayName != null && fieldByDisplayName.TryGetValue(displayName, out var field)
                ? EncodeVaultParamName(field)
                : EncodeVaultParamName(displayName);
        }
    }
}

/*
 * Holds a fixed table of grid columns. Each entry links a data field name, a name used in column
 * visibility settings and a localized caption. The class builds lookup dictionaries between these
 * names in either direction. Callers pick one map builder and pass its result to TranslateNames,
 * which converts a sequence of names and leaves unknown ones unchanged. Each map call returns a
 * new dictionary built from the static array, so a caller can keep or change it without affecting
 * others. ToDictionary throws on a duplicate key, so field names, visibility names and captions
 * must each stay unique within the table.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Managers
{
    using System.Collections.Generic;
    using System.Linq;
    using Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Properties;

    public class ColumnNameProvider
    {
        private struct Entry
        {
            public string FieldName { get; set; }
            /// <summary>
            /// Can differ from the field name: "Comment" maps to "Name" and "ReleaseNotes" maps to
            /// "Note".
            /// </summary>
            public string VisiblityName { get; set; }
            public string Caption { get; set; }
        }

        /// <summary>
        /// Captions are stored as strings when this static array is initialized, so a later change
        /// of UI culture does not alter the caption map.
        /// </summary>
        private static Entry[] names = new Entry[]
        {
            new Entry
            {
                FieldName = "HRID",
                VisiblityName = "Revision ID",
                Caption = Resources.GridColumn_RevisionId
            },
            new Entry
            {
                FieldName = "ItemHRID",
                VisiblityName = "Item ID",
                Caption = Resources.GridColumn_ItemId
            },
            new Entry
            {
                FieldName = "RevisionId",
                VisiblityName = "Revision",
                Caption = Resources.GridColumn_Revision
            },
            new Entry
            {
                FieldName = "State",
                VisiblityName = "State",
                Caption = Resources.GridColumn_State
            },
            new Entry
            {
                FieldName = "Comment",
                VisiblityName = "Name",
                Caption = Resources.GridColumn_Comment
            },
            new Entry
            {
                FieldName = "Description",
                VisiblityName = "Description",
                Caption = Resources.GridColumn_Description
            },
            new Entry
            {
                FieldName = "ReleaseNotes",
                VisiblityName = "Note",
                Caption = Resources.GridColumn_Note
            },
            new Entry
            {
                FieldName = "Folder",
                VisiblityName = "Folder",
                Caption = Resources.GridColumn_Folder
            },
            new Entry
            {
                FieldName = "ReleaseDate",
                VisiblityName = "ReleaseDate",
                Caption = Resources.GridColumn_ReleaseDate
            }
            
        };

        public static IDictionary<string, string> GetFieldToVisibilityNameMap()
        {
            return names.ToDictionary(entry => entry.FieldName, entry => entry.VisiblityName);
        }

        public static IDictionary<string, string> GetVisibilityToFieldNameMap()
        {
            return names.ToDictionary(entry => entry.VisiblityName, entry => entry.FieldName);
        }

        public static IDictionary<string, string> GetCaptionToFieldNameMap()
        {
            return names.ToDictionary(entry => entry.Caption, entry => entry.FieldName);
        }

        /// <summary>
        /// Looks up each name in the given map and keeps the name unchanged when it is not a key.
        /// For example, with the field-to-visibility map, ["Comment", "Custom"] becomes ["Name",
        /// "Custom"]. The source is enumerated twice, once by Count for the list capacity and once
        /// by the loop, so it must yield the same items both times.
        /// </summary>
        public static IEnumerable<string> TranslateNames(IEnumerable<string> source, IDictionary<string, string> names)
        {
            var result = new List<string>(source.Count());
            foreach (var versionName in source)
            {
                if (names.TryGetValue(versionName, out var name))
                {
                    result.Add(name);
                }
                else
                {
                    result.Add(versionName);
                }
            }
            return result;
        }
    }
}

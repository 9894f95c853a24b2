/*
 * Bulk forms of the IDatabaseEditor add methods: each enumerates its sequence once and calls the
 * single-item method per element, so each item is its own insert. Nothing here opens a
 * transaction, so an exception partway leaves the earlier items inserted unless the caller's own
 * transaction is rolled back.
 */
using System.Collections.Generic;

namespace MELMELIA.Library.DataAccess
{
    public static class DatabaseEditorExtensions
    {
        public static void AddFiles(this IDatabaseEditor editor, IEnumerable<LibraryFile> files)
        {
            foreach (var file in files)
            {
                editor.AddFile(file);
            }
        }

        public static void AddIncludeFiles(this IDatabaseEditor editor, IEnumerable<IncludeFileMapping> mappings)
        {
            foreach (var mapping in mappings)
            {
                editor.AddIncludeFile(mapping);
            }
        }

        public static void AddPartNumbers(this IDatabaseEditor editor, IEnumerable<PartNumber> partNumbers)
        {
            foreach (var part in partNumbers)
            {
                editor.AddPartNumber(part);
            }
        }

        public static void AddCategories(this IDatabaseEditor editor, IEnumerable<FlattenedCategory> categories)
        {
            foreach(var category in categories)
            {
                editor.AddCategory(category);
            }
        }
    }
}

/*
 * Narrows a sequence of library files to those whose chosen property exactly matches the search
 * text, with case counting. The filter is deferred, so it runs only when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Library
{
    public static class LibraryFileSearchResultsFilter
    {
        public static IEnumerable<LibraryFile> FilterResultsByProperty(this IEnumerable<LibraryFile> source, string text, LibraryFileProperty searchType)
        {
            switch (searchType)
            {
                case LibraryFileProperty.FileName:
                    {
                        source = source.Where(lf => lf.FileName == text);
                        break;
                    }

                case LibraryFileProperty.PartNumber:
                    {
                        // A file matches if any one of its part numbers equals the text.
                        source = source.Where(lf => lf.PartNumbers.Any(pn => pn == text));
                        break;
                    }
                case LibraryFileProperty.Description:
                    {
                        source = source.Where(lf => lf.Description == text);
                        break;
                    }
            }
            // For any other property value, the source is returned unfiltered.
            return source;
        }
    }
}

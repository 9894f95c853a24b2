/*
 * Constant keys naming the file-based and stream-based library service variants; each constant's
 * value is its own name.
 */
namespace Melnotro.ExtensibleLibraries
{
    public class NamedImplementations
    {
        public const string ExtensibleLibraryServiceFromFile = nameof(ExtensibleLibraryServiceFromFile);

        public const string ExtensibleLibraryServiceFromStream = nameof(ExtensibleLibraryServiceFromStream);
    }
}

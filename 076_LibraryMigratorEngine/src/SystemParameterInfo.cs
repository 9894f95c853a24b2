/*
 * Mutable pairing of a system parameter name with its visibility flag.
 */
namespace LibraryMigrator.Engine
{
    public class SystemParameterInfo
    {
        public string Name { get; set; }

        public bool IsVisible { get; set; }
    }
}

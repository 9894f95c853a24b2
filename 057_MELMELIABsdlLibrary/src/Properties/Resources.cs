namespace MELMELIA.BsdlLibrary.Properties
{
    /// <summary>
    /// Stand-in for the part's generated resources, which are not in the first commit.
    /// SQLiteConnectionString is the plain form the connection code formats with the library path;
    /// DefaultManufacturer (the manufacturer list, CSV "web site,JEDEC id,name", that a new library
    /// starts with) is empty here, so a new library knows no manufacturer until one is added.
    /// </summary>
    internal static class Resources
    {
        internal static string SQLiteConnectionString => "Data Source={0}";

        internal static string DefaultManufacturer => "";
    }
}

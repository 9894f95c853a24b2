using System.IO;

namespace MELMELIA.BsdlLibrary.Properties
{
    /// <summary>
    /// Stand-in for the part's generated resources, which are not in the code base.
    /// SQLiteConnectionString is the plain form the connection code formats with the library path;
    /// DefaultManufacturer is the manufacturer list a new library starts with (CSV "web site,JEDEC
    /// id,name", no header), shipped as DefaultManufacturer.csv: the makers of common JTAG devices
    /// with their JEDEC ids as an ID code holds them (bits 1 to 11: continuation count, then code).
    /// </summary>
    internal static class Resources
    {
        internal static string SQLiteConnectionString => "Data Source={0}";

        internal static string DefaultManufacturer
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("MELMELIA.BsdlLibrary.Properties.DefaultManufacturer.csv"))
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}

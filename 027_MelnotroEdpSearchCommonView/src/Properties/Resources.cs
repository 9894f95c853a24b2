using System.IO;

namespace Melnotro.Edp.Search.Common.View.Properties
{
    /// <summary>
    /// The part's embedded resources.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The name of the category holding everything a source has (read by the component search views).
        /// </summary>
        public static string All => "All";

        /// <summary>
        /// The unit table of the simple units converter (UTF-8 JSON).
        /// </summary>
        internal static byte[] Units => Read("Units.json");

        private static byte[] Read(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream(typeof(Resources).Namespace + "." + name))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}

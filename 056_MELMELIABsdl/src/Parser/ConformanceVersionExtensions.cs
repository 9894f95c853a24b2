/*
 * Compares a ConformanceVersion with Bsdl2001 by enum order; both tests include Bsdl2001 itself,
 * so that version satisfies each.
 */
namespace MELMELIA.Bsdl.Parser
{
    internal static class ConformanceVersionExtensions
    {
        public static bool Is2001OrLater(this ConformanceVersion version)
        {
            return version >= ConformanceVersion.Bsdl2001;
        }
        
        public static bool Is2001OrEarlier(this ConformanceVersion version)
        {
            return version <= ConformanceVersion.Bsdl2001;
        }
    }
}

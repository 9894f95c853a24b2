using System.Text.RegularExpressions;

namespace MELMELIA.ProjectClasses.Connections
{
    public static class IConnectionListItemExtensions
    {
        /// <summary>
        /// Matches XJLINK.PINS alone or with a suffix of .0 to .19. The pattern is case-sensitive
        /// and anchored to the whole string.
        /// </summary>
        private const string XJLink2ConnectionMatch = @"^(XJLINK\.PINS(\.1?\d)?)$"; // XJLINK.PINS(.x) matches are regarded as connections to XJLink 2 custom modules

        /// <summary>
        /// Whether the connection item represents a connection to an XJLink custom module pin
        /// </summary>
        public static bool IsXJLink2Connection(this IConnectionListItem connection)
        {
            // Either end can match. A null ConnectFrom or ConnectTo makes Regex.IsMatch throw.
            return Regex.IsMatch(connection.ConnectFrom, XJLink2ConnectionMatch) || Regex.IsMatch(connection.ConnectTo, XJLink2ConnectionMatch);
        }
    }
}

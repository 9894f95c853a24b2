/*
 * Reads the help topic from the HelpTopicAttribute on a screen id, giving null when the id has no
 * such attribute.
 */
using MELMELIA.Common;
using MELMELIA.Help;
using MELMELIA.Reflection;

namespace MELMELIA.AppsCommon.Screens
{
    public static class ScreenIdHelpExtensions
    {
        public static string GetHelpTopic(this ScreenId id)
        {
            var helpTopicAttribute = id.GetAttribute<HelpTopicAttribute>();
            
            return helpTopicAttribute?.Topic;
        }
    }
}

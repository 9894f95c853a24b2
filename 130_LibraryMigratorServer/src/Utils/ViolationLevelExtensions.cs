using System.ComponentModel;
using DXP;
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Server.Utils
{
    public static class ViolationLevelExtensions
    {
        /// <summary>
        /// The level's display text (its Description attribute).
        /// </summary>
        public static string ToDescription(this ViolationLevel level)
        {
            var field = typeof(ViolationLevel).GetField(level.ToString());
            var attributes = (DescriptionAttribute[])field?.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes != null && attributes.Length > 0 ? attributes[0].Description : level.ToString();
        }

        /// <summary>
        /// The host's message level for a violation level; infos are not reported as problems.
        /// </summary>
        public static TErrorLevel ToErrorLevel(this ViolationLevel level)
        {
            switch (level)
            {
                case ViolationLevel.Fatal:
                    return TErrorLevel.eErrorLevelFatal;
                case ViolationLevel.Error:
                    return TErrorLevel.eErrorLevelError;
                case ViolationLevel.Warning:
                    return TErrorLevel.eErrorLevelWarning;
                default:
                    return TErrorLevel.eErrorLevelNoReport;
            }
        }
    }
}

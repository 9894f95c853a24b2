/*
 * Prefixes a warning's message with a formattable prefix through Warning.Modify and
 * FormattableMessage.Construct, after Guard rejects null arguments.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.Odb
{
    internal static class WarningExtensions
    {
        public static Warning WithMessagePrefix(
            this Warning warning,
            FormattableString prefix)
        {
            Guard.AgainstNull(warning, nameof(warning));
            Guard.AgainstNull(prefix, nameof(prefix));
            return warning.Modify(newMessage: m => FormattableMessage.Construct(prefix, m));
        }
    }
}

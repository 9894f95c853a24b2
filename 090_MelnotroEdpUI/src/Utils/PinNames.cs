using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Edp.UI.Utils
{
    /// <summary>
    /// Pin name lists as the preview servers exchange them: names separated by commas.
    /// </summary>
    public static class PinNames
    {
        private const char Separator = ',';

        public static string ToString(IEnumerable<string> pinNames)
        {
            return pinNames == null ? string.Empty : string.Join(Separator.ToString(), pinNames);
        }

        public static IEnumerable<string> Parse(string pinNames)
        {
            return string.IsNullOrEmpty(pinNames)
                ? Enumerable.Empty<string>()
                : pinNames.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim());
        }
    }
}

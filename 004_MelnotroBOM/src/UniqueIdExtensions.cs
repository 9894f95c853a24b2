using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Melnotro.BOM
{
    public static class UniqueIdExtensions
    {
        /// <summary>
        /// An identifier for <paramref name="name"/> usable as an XML name: characters other than letters, digits,
        /// '_' and '-' become '_' and a leading digit gets a '_' in front. When the identifier is already taken in
        /// <paramref name="names"/> (by anything but the name itself) a number is appended. The identifier is added
        /// to <paramref name="names"/>.
        /// </summary>
        public static string SerializeNameToUniqueId(this ISet<string> names, string name)
        {
            var id = new StringBuilder();
            foreach (var c in name ?? string.Empty)
                id.Append(char.IsLetterOrDigit(c) || c == '_' || c == '-' ? c : '_');
            if (id.Length == 0 || !(char.IsLetter(id[0]) || id[0] == '_'))
                id.Insert(0, '_');

            var baseId = id.ToString();
            var uniqueId = baseId;
            for (var i = 1; names.Contains(uniqueId) && uniqueId != name; i++)
                uniqueId = baseId + "_" + i;
            names.Add(uniqueId);
            return uniqueId;
        }
    }
}

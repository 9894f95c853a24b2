using System.Collections.Generic;
using RT_SafeInterfaceList;

namespace Melnotro.Edp.Classes.Utils {
    /// <summary>
    /// The forms the schematic engine uses: a list that starts empty, and GetItems called on the
    /// list itself.
    /// </summary>
    public partial class SafeInterfaceList {
        public SafeInterfaceList() : this(null) {
        }
    }

    public static class SafeInterfaceListExtensions {
        /// <summary>
        /// The items of type T, in list order; see SafeInterfaceList.GetItems.
        /// </summary>
        public static IEnumerable<T> GetItems<T>(this ISafeInterfaceList list) => SafeInterfaceList.GetItems<T>(list);
    }
}

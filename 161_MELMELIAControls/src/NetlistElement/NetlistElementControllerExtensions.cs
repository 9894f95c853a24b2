using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Controls.NetlistElement
{
    public static class NetlistElementControllerExtensions
    {
        /// <summary>
        /// At most <paramref name="amount"/> elements matching the text; with
        /// <paramref name="searchFromStart"/> only those whose name starts with it.
        /// <paramref name="exactMatch"/> tells whether one of them is named exactly so.
        /// </summary>
        public static IEnumerable<NetlistElementDropDownItem> Search(this NetlistElementController controller, int amount, string text,
            out bool exactMatch, bool searchFromStart)
        {
            string trimmed = text.Trim();
            IEnumerable<NetlistElementDropDownItem> items = controller.Search(int.MaxValue - 1, trimmed, out _);
            if (searchFromStart)
                items = items.Where(i => i.Item.ToString(false).StartsWith(trimmed, StringComparison.CurrentCultureIgnoreCase));

            List<NetlistElementDropDownItem> result = items.Take(amount).ToList();
            exactMatch = result.Any(i => string.Equals(i.Item.ToString(false), trimmed, StringComparison.CurrentCultureIgnoreCase));
            return result;
        }
    }
}

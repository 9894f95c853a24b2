using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_CommonInterfaces;

namespace DXP
{
    /// <summary>
    /// A string list handed to the host where it takes IStrings.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ADStrings : IStrings
    {
        private readonly List<string> items;

        public ADStrings()
        {
            items = new List<string>();
        }

        public ADStrings(IEnumerable<string> argItems)
        {
            items = new List<string>(argItems);
        }

        public void Add(string argItem)
        {
            items.Add(argItem);
        }

        public int GetCount()
        {
            return items.Count;
        }

        public string GetItem(int argIndex)
        {
            return items[argIndex];
        }
    }
}

using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_CommonInterfaces;

namespace DXP
{
    /// <summary>
    /// A list of (wide) strings handed to the host where it takes IWideStrings.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ADWideStrings : IWideStrings
    {
        private readonly List<string> items = new List<string>();

        public void Add(string argItem)
        {
            items.Add(argItem);
        }

        public void Clear()
        {
            items.Clear();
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

using System.Collections.Generic;
using System.Runtime.InteropServices;
using RT_CommonInterfaces;

namespace DXP
{
    /// <summary>
    /// An interface list handed to the host where it takes IInterfaces.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ADInterfaces : IInterfaces
    {
        private readonly List<object> items = new List<object>();

        public void Add(object argItem)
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

        public object GetItem(int argIndex)
        {
            return items[argIndex];
        }
    }
}

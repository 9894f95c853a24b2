/*
 * Presents any sequence of core objects through a count-and-index interface. GetCount and GetItems
 * enumerate the sequence again on every call, so a view over a live collection reflects its
 * current contents. GetIterator is not supported.
 */
using System.Collections.Generic;
using System.Linq;
using RT_MBA.DataModel;

namespace CSharpPlugin
{
	public class MBA2ArrayList : IMBA_ArrayList
	{
        #region Instance properties

		public IEnumerable<IMBA_CoreObjectDataModel> Items { get; }

		#endregion

		public MBA2ArrayList(IEnumerable<IMBA_CoreObjectDataModel> items)
        {
            Items = items;
        }

        public int GetCount()
        {
            return Items.Count();
        }

        public IMBA_CoreObjectDataModel GetItems(int argIndex)
        {
            // Each call copies the whole sequence to an array, and an index outside 0..count-1
            // throws IndexOutOfRangeException.
            return Items.ToArray()[argIndex];
        }

        public IMBA_Iterator GetIterator()
        {
            throw new System.NotSupportedException();
        }
    }
}

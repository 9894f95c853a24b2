/*
 * Reuses iterators as a stack. EnterIterator hands out the iterator at nextIteratorIndex and only
 * creates one, with its filters registered, when the stack grows. LeaveIterator pops one level and
 * ignores its argument, so calls must nest, with each Enter matched by one Leave in reverse order.
 */
using System.Collections.Generic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Iterator
{
	public abstract class SchDataIteratorCacheBase
	{
		private readonly List<SchDataIterator> iteratorList = new List<SchDataIterator>();

		private int nextIteratorIndex;

		protected abstract void RegisterFilters(SchDataIterator iterator);

		public SchDataIterator EnterIterator(ISchDataObject obj)
		{
			SchDataIterator schDataIterator;
			if (nextIteratorIndex == iteratorList.Count)
			{
				schDataIterator = CreateIterator(obj);
				iteratorList.Add(schDataIterator);
			}
			else
			{
				schDataIterator = iteratorList[nextIteratorIndex];
				// A reused iterator keeps the filters registered when it was created; only its
				// container changes.
				schDataIterator.SetContainer(obj);
			}
			nextIteratorIndex++;
			return schDataIterator;
		}

		public void LeaveIterator(SchDataIterator iterator)
		{
			nextIteratorIndex--;
		}

		private SchDataIterator CreateIterator(ISchDataObject obj)
		{
			SchDataIterator iterator = new SchDataIterator(obj);
			RegisterFilters(iterator);
			return iterator;
		}
	}
}

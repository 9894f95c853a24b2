/*
 * Keeps items in ascending order by the given comparer in a linked list, so Head reads the
 * smallest and Pop removes it; both need a non-empty queue, which IsEmpty reports.
 */
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Collections
{
  public class PriorityQueue<T>
  {
    private LinkedList<T> list = new LinkedList<T>();
    private IComparer<T> comparer;

    public PriorityQueue(IComparer<T> comparer)
    {
      this.comparer = comparer;
    }

    public T Head
    {
      get
      {
        return this.list.First.Value;
      }
    }

    public void Clear()
    {
      this.list.Clear();
    }

    public void Add(T item)
    {
      LinkedListNode<T> current;
      // Stops at the first item the new one does not exceed, so a new item goes ahead of items
      // equal to it, and an Add can walk the whole list.
      for (current = this.list.First; current != null && this.comparer.Compare(item, current.Value) > 0; current = current.Next)
        ;
      if (current == null)
      {
        this.list.AddLast(item);
      }
      else
      {
        this.list.AddBefore(current, item);
      }
    }

    public bool IsEmpty
    {
      get
      {
        return this.list.Count == 0;
      }
    }

    public void Pop()
    {
      this.list.RemoveFirst();
    }
  }
}

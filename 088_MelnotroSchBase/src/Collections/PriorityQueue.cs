using System;

namespace Melnotro.Sch.Base.Collections
{
  /// <summary>
  /// Binary min-heap of nodes with a fixed capacity: the node of lowest priority is dequeued first.
  /// </summary>
  public class PriorityQueue<T> where T : PriorityQueueNode
  {
    private readonly T[] nodes;

    public PriorityQueue(int maxNodes)
    {
      nodes = new T[maxNodes + 1];
    }

    public int Count { get; private set; }

    public void Clear()
    {
      Array.Clear(nodes, 1, Count);
      Count = 0;
    }

    public void Enqueue(T node, float priority)
    {
      if (Count >= nodes.Length - 1)
      {
        throw new InvalidOperationException("Queue is full.");
      }
      node.Priority = priority;
      Count++;
      nodes[Count] = node;
      node.QueueIndex = Count;
      CascadeUp(node);
    }

    public T Dequeue()
    {
      if (Count == 0)
      {
        throw new InvalidOperationException("Queue is empty.");
      }
      T first = nodes[1];
      T last = nodes[Count];
      nodes[Count] = null;
      Count--;
      if (Count > 0)
      {
        nodes[1] = last;
        last.QueueIndex = 1;
        CascadeDown(last);
      }
      return first;
    }

    private void Swap(T a, T b)
    {
      nodes[a.QueueIndex] = b;
      nodes[b.QueueIndex] = a;
      int index = a.QueueIndex;
      a.QueueIndex = b.QueueIndex;
      b.QueueIndex = index;
    }

    private void CascadeUp(T node)
    {
      while (node.QueueIndex > 1)
      {
        T parent = nodes[node.QueueIndex / 2];
        if (parent.Priority <= node.Priority)
        {
          return;
        }
        Swap(node, parent);
      }
    }

    private void CascadeDown(T node)
    {
      while (true)
      {
        int left = node.QueueIndex * 2;
        if (left > Count)
        {
          return;
        }
        T smallest = nodes[left];
        if (left + 1 <= Count && nodes[left + 1].Priority < smallest.Priority)
        {
          smallest = nodes[left + 1];
        }
        if (smallest.Priority >= node.Priority)
        {
          return;
        }
        Swap(node, smallest);
      }
    }
  }
}

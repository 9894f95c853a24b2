/*
 * Holds a float priority and an integer index for use in a priority queue.
 */
namespace Melnotro.Sch.Base.Collections
{
  public class PriorityQueueNode
  {
    public float Priority { get; protected internal set; }
    public int QueueIndex { get; internal set; }
  }
}

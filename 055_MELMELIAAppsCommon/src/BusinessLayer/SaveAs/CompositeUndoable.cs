using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    /// <summary>
    /// Steps undone together, the last one done first.
    /// </summary>
    internal class CompositeUndoable : IUndoable
    {
        private readonly List<IUndoable> m_steps = new List<IUndoable>();

        public CompositeUndoable(params IUndoable[] steps)
        {
            AddRange(steps);
        }

        public void Add(IUndoable step)
        {
            if (step != null)
            {
                m_steps.Add(step);
            }
        }

        public void AddRange(IEnumerable<IUndoable> steps)
        {
            foreach (var step in steps)
            {
                Add(step);
            }
        }

        public void Undo()
        {
            foreach (var step in Enumerable.Reverse(m_steps))
            {
                step.Undo();
            }
        }
    }
}

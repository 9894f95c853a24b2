/*
 * Base for the layout query services: Initialise stores the descriptors and a single board name,
 * and both are null before it runs.
 */
using System.Collections.Generic;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    abstract class LayoutSelectorQueryService<T>
    {
        protected IEnumerable<T> m_descriptors;

        public IEnumerable<string> AllBoardNames { get; private set; }

        public void Initialise(IEnumerable<T> descriptors, string boardName)
        {
            AllBoardNames = new List<string> { boardName };
            m_descriptors = descriptors;
        }
    }
}

/*
 * Net query service whose nets are the descriptors given to Initialise. It offers one default
 * category, built afresh on every read from a SerializableCategory with an empty pattern and
 * displayed as "All Nets".
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    class LayoutNetSelectorQueryService : LayoutSelectorQueryService<NetDescriptor>, INetSelectorQueryService
    {
        public IEnumerable<NetDescriptor> NetsInCircuit { get { return m_descriptors; } }
        public IEnumerable<Category<NetDescriptor>> DefaultCategories
        {
            get
            {
                var cat = new SerializableCategory();
                cat.RegExp = "";
                return new List<Category<NetDescriptor>>() { new AllNetCategory(cat) };
            }
        }

        class AllNetCategory : Category<NetDescriptor>
        {
            public AllNetCategory(SerializableCategory cat) : base(cat)
            {
                DisplayName = "All Nets";
            }

            /// <summary>
            /// Every net gets the category's display name rather than a name of its own.
            /// </summary>
            protected override string GetElementName(NetDescriptor element)
            {
                return DisplayName;
            }
        }
    }
}

/*
 * Adds the automation peers of visual descendants to the child peers the base class already
 * reports. GetChildrenCore takes the base list and appends what GetChildPeers finds. GetChildPeers
 * walks the visual tree recursively. A descendant that yields its own peer is added and its
 * subtree is not searched further. A descendant with no peer is passed over, and its children are
 * searched instead. Peers already in the base list are not added twice.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.Automation
{
    /// <summary>
    /// Generic automation peer
    /// Searches visual children for elements that have their own automation peer
    /// and adds them to the end of existing <see cref="AutomationPeer"/> items
    /// </summary>
    public class GenericAutomationPeer : UIElementAutomationPeer
    {
        public GenericAutomationPeer(UIElement owner) : base(owner)
        {
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = base.GetChildrenCore();

            // When the base reports null, an empty list comes back and the visual tree is never
            // searched, so this peer exposes no children.
            if (children == null)
            {
                return new List<AutomationPeer>();
            }

            foreach (var childPeer in GetChildPeers(Owner))
            {
                if (!children.Contains(childPeer))
                {
                    children.Add(childPeer);
                }
            }

            return children;
        }

        private List<AutomationPeer> GetChildPeers(UIElement element)
        {
            var list = new List<AutomationPeer>();

            var childCount = VisualTreeHelper.GetChildrenCount(element);

            for (int index = 0; index < childCount; index++)
            {
                var child = VisualTreeHelper.GetChild(element, index) as UIElement;

                if (child != null)
                {
                    var childPeer = CreatePeerForElement(child);
                    // A descendant with a peer stands for its whole subtree, so its own children
                    // are reached only through that peer.
                    if (childPeer != null)
                    {
                        list.Add(childPeer);
                    }
                    else
                    {
                        list.AddRange(GetChildPeers(child));
                    }
                }
            }
            return list;
        }
    }
}

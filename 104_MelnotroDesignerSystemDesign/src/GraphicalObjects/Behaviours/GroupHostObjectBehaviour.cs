/*
 * Keeps, for one page, a map from each group name to the group identifiers currently present among
 * items that carry a GroupObjectBehaviour. OnSceneChanged compares that map with the page and
 * sends a GroupHostObjectMessage for each identifier added (true) or removed (false). For example,
 * if items of group name G now yield identifiers a, a and b while the map holds a and c, then b is
 * added and c is removed. isInvalid starts true and is set again on document load. While it is
 * set, a pass updates the map without sending messages, and each pass then clears it. Every
 * transaction message except a begin reruns the comparison.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Messages;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Infrastructure.Commands.Messages;
using Melnotro.Infrastructure.Commands.Messages.Infos;
using DevExpress.XtraPrinting.Native;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
    public class GroupHostObjectBehaviour
    {
        private bool isInvalid;
        /// <summary>
        /// Outer key is the group name. Inner key is a group identifier, mapped to the item type of
        /// the first item found with that identifier.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, DrawingDocumentItemType>> groupHosts = new Dictionary<string, Dictionary<string, DrawingDocumentItemType>>();

        public GroupHostObjectBehaviour(DrawingDocumentPage page)
        {
            isInvalid = true;
            Page = page;
        }

        public DrawingDocumentPage Page { get; }

        private IEnumerable<GroupObjectBehaviour> Behaviours
        {
            get
            {
                // Recomputed on every access from the page's current items. Items without a
                // GroupObjectBehaviour are skipped.
                return Page.Items.OfType<DrawingDocumentItem>().Select(b => b.GetBehaviour<GroupObjectBehaviour>()).Where(b => b != null);
            }
        }

        public void OnSceneChanged()
        {
            // Materialized so that the check for vanished group names further down reuses the same
            // grouping.
            var groups = this.Behaviours.GroupBy(b => b.GroupName).ToArray();
            foreach (var groupsByGroupHost in groups)
            {
                if (!groupHosts.ContainsKey(groupsByGroupHost.Key))
                {
                    groupHosts[groupsByGroupHost.Key] = new Dictionary<string, DrawingDocumentItemType>();
                }

                // Calls each item's identifier delegate. Items that yield the same identifier
                // collapse into one entry, and the first item supplies the stored type.
                var newGroups = groupsByGroupHost.GroupBy(group => group.GroupIdentifier()).ToArray();

                var groupHost = groupHosts[groupsByGroupHost.Key];
                foreach (var group in newGroups.Where(g => !groupHost.Keys.Contains(g.Key)))
                {
                    groupHost.Add(group.Key, group.First().ItemType);
                    if (!isInvalid)
                    {
                        // Message only if scene is changed, not if it's loaded from file
                        Page.Document.Context.SendMessage(new GroupHostObjectMessage(this, Page.Document, Page, true, group.Key, groupsByGroupHost.Key, group.First().ItemType));
                    }
                }
                
                // Keys are copied so that entries can be removed while iterating. An identifier is
                // removed when no current item yields it.
                foreach (var removeGroup in groupHost.Keys.ToArray().Where(g => newGroups.All(group => g != group.Key) || Helper.IsEmpty(newGroups)))
                {
                    // Read before removal so that the message can still report the type of the
                    // removed group.
                    var removeItemType = groupHost[removeGroup];
                    groupHost.Remove(removeGroup);
                    if (!isInvalid)
                    {
                        // Message only if scene is changed, not if it's loaded from file
                        Page.Document.Context.SendMessage(new GroupHostObjectMessage(this, Page.Document, Page, false, removeGroup, groupsByGroupHost.Key, removeItemType));
                    }
                }
            }

            // Every tracked identifier of a group name with no grouped items left on the page is removed and reported.
            foreach (var groupHost in groupHosts.Where(h => groups.All(g => g.Key != h.Key)))
            {
                // Copied to a list because the inner dictionary is modified inside this loop.
                foreach (var group in groupHost.Value.ToList())
                {
                    var removeItemType = group.Value;
                    groupHost.Value.Remove(group.Key);
                    if (!isInvalid)
                    {
                        // Message only if scene is changed, not if it's loaded from file
                        Page.Document.Context.SendMessage(new GroupHostObjectMessage(this, Page.Document, Page, false, group.Key, groupHost.Key, removeItemType));
                    }
                }
            }

            // From now on, adds and removes are reported as scene changes.
            isInvalid = false;
        }

        private void DocumentLoaded(DocumentLoadedMessage obj)
        {
            // Suppresses messages for the rebuild that follows loading, so loaded groups are
            // recorded silently.
            isInvalid = true;
            OnSceneChanged();
        }

        private void OnCommandTransactionCompleted(ICommandTransactionMessage message)
        {
            // The start of a transaction is ignored. The page is compared once the transaction
            // message is no longer a begin.
            if (message.Info is BeginTransactionInfo)
            {
                return;
            }

            OnSceneChanged();
        }
    }
}

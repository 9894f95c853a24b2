/*
 * Reacts to two kinds of messages for module items: a visual-invalidate request and a command
 * transaction. On an invalidate message it invalidates the target through an InvalidateBehaviour.
 * If the target is a module that belongs to a document, it then runs a drag of the module's entry
 * children and invalidates every connection group that touches the module. On a transaction
 * message it only invalidates properties. Both handlers build a new InvalidateBehaviour from
 * Context each time they run.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Infrastructure.Commands.Messages;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    [GraphicalInvalidator(typeof(ModuleDocumentItem))]
    public class ModuleInvalidator : InvalidatorBase
    {
        /// <summary>
        /// Set by MEF after construction, so it is still null inside the constructor; it is only
        /// read later, inside the invalidate handler.
        /// </summary>
        [Import]
        private IComponentCompositionService componentCompositionService;

        public ModuleInvalidator()
        {
            // The factory methods only build the handlers here; the handlers run later, when a
            // matching message arrives.
            Register<InvalidateVisualMessage>(ProcessInvalidate());
            Register<CommandTransactionMessage>(ProcessCommitTransaction());
        }

        private System.Action<CommandTransactionMessage> ProcessCommitTransaction()
        {
            return message =>
            {
                InvalidateBehaviour invalidateBehaviour = new InvalidateBehaviour(Context);
                invalidateBehaviour.InvalidateProperties();
            };
        }

        private System.Action<InvalidateVisualMessage> ProcessInvalidate()
        {
            return
                message =>
                {
                    InvalidateBehaviour invalidateBehaviour = new InvalidateBehaviour(Context);
                    invalidateBehaviour.InitializeContainer(message.Target);
                    invalidateBehaviour.Invalidate(message.Type, message.ItemsType);

                    // Connections are found by scanning the document's pages, so a module that is
                    // not yet in a document gets only the plain invalidation above.
                    if (message.Target is ModuleDocumentItem && message.Target.Document != null)
                    {
                        ModuleDocumentItem moduleDocumentItem = (ModuleDocumentItem) message.Target;
                        // Collects the connection groups on any page whose modules include this
                        // target; ToArray fixes the list before the drag below runs.
                        ConnectionGroupDrawingDocumentItem[] connections = message.Target.Document.Pages
                            .SelectMany(i => i.Items).OfType<ConnectionGroupDrawingDocumentItem>()
                            .Where(g => g.GetModules().Contains(message.Target)).ToArray();

                        // BeginEdit, BeginDragChildren and EndDrag are called back to back, so the
                        // entry children are dragged in a single step without user input.
                        var behaviour = MultiConnectionGroupDragBehaviour.BeginEdit(componentCompositionService);
                        behaviour.BeginDragChildren<ModuleEntryDocumentItem>(moduleDocumentItem,false);
                        behaviour.EndDrag();
                        foreach (ConnectionGroupDrawingDocumentItem connection in
                            connections)
                        {
                            // Each connection gets its own behaviour, scoped to that connection,
                            // and is invalidated as a Target with no item type filter.
                            InvalidateBehaviour behaviour2 = new InvalidateBehaviour(Context);
                            behaviour2.InitializeContainer(connection);
                            behaviour2.Invalidate(InvalidateType.Target, null);
                        }
                    }
                };
        }
    }
}

/*
 * Handles an InvalidateVisualMessage about a logical module entry by finding the drawn item linked
 * to that entry in the sending drawing document. It redraws that item and every child of the
 * connection group attached to it. It acts only when the sender is a DrawingDocument and the
 * logical target is a ModuleEntry; any other message does nothing.
 */
using Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using System;
using System.Linq;
using GraphicalModuleEntry = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.ModuleEntryDocumentItem;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    /// <summary>
    /// Class used to act after entry-related messages. Derived from <see cref="InvalidatorBase"/>.
    /// </summary>
    [GraphicalInvalidator(typeof(ModuleEntry))]
    public class LogicalModuleEntryInvalidator : InvalidatorBase
    {
        public LogicalModuleEntryInvalidator()
        {
            Register<InvalidateVisualMessage>(ProcessEntryChanged());
        }

        /// <summary>
        /// Provides the action for entry-related messages.
        /// </summary>
        /// <returns>
        /// Provided instance of <see cref="Action{T}"/> of <see cref="InvalidateVisualMessage"/>.
        /// </returns>
        private Action<InvalidateVisualMessage> ProcessEntryChanged()
        {
            return message =>
            {
                // Both as-casts give null on a type mismatch, and the check below covers both.
                ModuleEntry entry = message.LogicalTarget as ModuleEntry;
                DrawingDocument document = message.Sender as DrawingDocument;

                // Because the sender was already cast, the type test here works as a null check.
                if (entry != null && document is DrawingDocument)
                {
                    // Searches every page and takes the first logical holder whose logical object
                    // is the same reference; the final cast drops a match that is not a graphical
                    // module entry.
                    GraphicalModuleEntry moduleEntry = document.Pages.SelectMany(p => p.Items)
                        .OfType<GraphicalObjects.Interfaces.ILogicalDataHolder>()
                        .Where(i => i.LogicalObject == entry)
                        .FirstOrDefault() as GraphicalModuleEntry;

                    if (moduleEntry != null)
                    {
                        moduleEntry.InvalidateVisual();
                        // Only the entry's own page is searched for a connection point pinned to
                        // it; a null anywhere in the chain gives an empty array, so the loop does
                        // nothing.
                        var items = moduleEntry.Page.Items
                                               .OfType<ConnectionPointDocumentItem>()
                                               .FirstOrDefault(point => point.PinItem == moduleEntry)?.ConnectionGroup?.Children?.ToArray()
                                               ?? CollectionHelper.Empty<GraphicalObjects.Implementation.DrawingDocumentItem>();
                        foreach (var item in items)
                        {
                            item.InvalidateVisual();
                        }
                    }
                }
            };
        }
    }
}

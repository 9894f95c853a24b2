/*
 * Replaces or strips the component parts attached to an entry, and executes the change at once
 * through the given command context. AddPartToEntry lets the user browse for a library symbol and
 * creates a component from it. It then removes the entry's current parts, adds the new component,
 * and copies the component's designator to the entry. If the entry is mated, it also mates the
 * partner's pins with the new component's pins, all within one MultiCommand. RemovePartFromEntry
 * removes each part through ComponentContainerEditor. Both methods return false, and execute
 * nothing, when there is nothing to do or a step yields nothing.
 */
using Melnotro.Designer.SystemDesign.External.LibraryInterface;
using Melnotro.Designer.SystemDesign.ExternalData.SdObjectCreators.LibraryInterface;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using System;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing
{
    //-----------------------------------------------------------------------------
    internal class LogicalConnectionEditorEx
    {
        //-----------------------------------------------------------------------
        internal static bool AddPartToEntry(BaseEntry entry, IPropertyCommandService propertyCommandService, ICommandContext commandContext)
        {
            var document = entry.Document;
            var libInterface = LibraryInterfaceHelper.GetLibraryInterface();
            // Without a library interface nothing is built or executed.
            if (libInterface == null)
            {
                return false;
            }
            var parts = entry.GetParts().ToArray();
            // The browse starts with an empty name and with the library taken from the first
            // part's Comment, or null if the entry has no parts. BrowseSymbol can overwrite both
            // through ref.
            string name = String.Empty;
            string lib = parts.FirstOrDefault()?.Comment;
            if (!libInterface.BrowseSymbol(ref name, ref lib))
            {
                return false;
            }
            // If no component can be created from the chosen symbol, the method returns before any
            // command is built.
            var component = ComponentCreator.CreateComponent(name, lib, document.GenObjectId);
            if (component == null)
            {
                return false;
            }
            var multiCommand = new MultiCommand();
            // The builder adds its commands into multiCommand, so the removals, the addition and
            // the designator change form one command.
            var editor = new LogicalCommandBuilder(propertyCommandService, multiCommand.AddCommand);
            parts.Foreach(p => editor.RemoveComponent(p));
            editor.AddComponent(component, entry.Owner, entry);
            editor.SetProperty(entry, e => e.CalculatedDesignator, component.Designator);

            // The partner's pins are mated with the new component's pins through the existing
            // entries connection and its connection.
            if (entry.MatedEntry != null)
            {
                var connection = entry.EntriesConnection.Connection;
                new PhysicalConnectionEditor(propertyCommandService, multiCommand.AddCommand).MatePins(entry.MatedEntry.GetPins(), 
                    component.Pins, entry.EntriesConnection, connection, document);
            }

            // Execution happens only after every command is in place, so the whole replacement
            // runs as one command.
            commandContext.Execute(multiCommand);
            return true;
        }

        //-----------------------------------------------------------------------
        internal static bool RemovePartFromEntry(BaseEntry entry, IPropertyCommandService propertyCommandService, ICommandContext commandContext)
        {
            // An entry without parts returns false and nothing is executed.
            var parts = entry.GetParts().ToArray();
            if (parts.IsNullOrEmpty())
            {
                return false;
            }
            var editor = new ComponentContainerEditor(propertyCommandService);
            parts.Foreach(p => editor.RemoveComponent(p));
            // All removal commands gathered by the editor are executed together through the
            // command context.
            commandContext.Execute(editor.Commands);
            return true;
        }
    }
}

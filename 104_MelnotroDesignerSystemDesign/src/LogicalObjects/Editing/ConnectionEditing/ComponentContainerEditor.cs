/*
 * Builds the commands that add components to a module or compound connection and that remove them
 * again, choosing the path by the container's runtime type. Removal works in two stages. First
 * every pin of the component is unplugged from its entries connection, if it has one, and its
 * entry is cleared. Then the component is taken out of its owner's "Components" collection, and
 * for a compound connection each pin is also dropped from the internal physical connections. The
 * helper editors are created on first use and receive this editor's property command service and
 * AddCommand, so the commands they emit are gathered with this editor's own.
 */
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Infrastructure.Commands.Interfaces;
using System;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing
{
    //-----------------------------------------------------------------------------
    internal class ComponentContainerEditor : BaseLogicalObjectEditor
    {
        /// <summary>
        /// Helper editors stay null until their property below first builds them; after that each
        /// is reused for the lifetime of this editor.
        /// </summary>
        private EntryEditor entryEditor;
        private PhysicalConnectionEditor physicalConnectionEditor;
        private ComponentEditor componentEditor;
        private InternalPhysicalConnectionEditor internalPhysicalConnectionEditor;

        //-----------------------------------------------------------------------
        internal ComponentContainerEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer = null)
            : base(propertyCommandService, commandOutputer)
        { }

        //-----------------------------------------------------------------------
        private EntryEditor EntryEditor
        {
            get
            {
                if (entryEditor == null)
                {
                    // Passing AddCommand as the entry editor's command outputer sends its commands
                    // through this editor, so they are collected with the commands it adds itself.
                    entryEditor = new EntryEditor(PropertyCommandService, AddCommand);
                }
                return entryEditor;
            }
        }

        //-----------------------------------------------------------------------
        private PhysicalConnectionEditor PhysicalConnectionEditor
        {
            get
            {
                if (physicalConnectionEditor == null)
                {
                    physicalConnectionEditor = new PhysicalConnectionEditor(PropertyCommandService, AddCommand);
                }
                return physicalConnectionEditor;
            }
        }

        //-----------------------------------------------------------------------
        private ComponentEditor ComponentEditor
        {
            get
            {
                if (componentEditor == null)
                {
                    componentEditor = new ComponentEditor(PropertyCommandService, AddCommand);
                }
                return componentEditor;
            }
        }

        //-----------------------------------------------------------------------
        private InternalPhysicalConnectionEditor InternalPhysicalConnectionEditor
        {
            get
            {
                if (internalPhysicalConnectionEditor == null)
                {
                    internalPhysicalConnectionEditor = new InternalPhysicalConnectionEditor(PropertyCommandService, AddCommand);
                }
                return internalPhysicalConnectionEditor;
            }
        }

        //-----------------------------------------------------------------------
        private void AddComponent(Implementation.Components.Component component, Implementation.Modules.Module module)
        {
            // Module components live in the module's "Components" collection; AddItem records the
            // change under that property name.
            AddItem(module, component, "Components");
        }

        //-----------------------------------------------------------------------
        private void RemoveComponent(Implementation.Components.Component component, Implementation.Modules.Module module)
        {
            RemoveItem(module, component, "Components");
        }

        //-----------------------------------------------------------------------
        private void AddComponent(Implementation.Components.Component component, Implementation.Connections.CompoundConnection connection)
        {
            AddItem(connection, component, "Components");
        }

        //-----------------------------------------------------------------------
        private void RemoveComponent(Implementation.Components.Component component, Implementation.Connections.CompoundConnection connection)
        {
            // Only the compound-connection path does this: each pin is removed from every internal
            // physical connection before the component leaves the connection's "Components"
            // collection.
            foreach (var pin in component.Pins)
            {
                InternalPhysicalConnectionEditor.RemovePinFromAllConnections(pin);
            }
            RemoveItem(connection, component, "Components");
        }

        //-----------------------------------------------------------------------
        internal void AddComponent(Implementation.Components.Component component, Implementation.BaseLogicalObject container)
        {
            // A container that is neither a Module nor a CompoundConnection matches no branch, so
            // no command is added and the call has no effect.
            if (container is Implementation.Modules.Module)
            {
                AddComponent(component, (Implementation.Modules.Module)container);
                return;
            }
            if (container is Implementation.Connections.CompoundConnection)
            {
                AddComponent(component, (Implementation.Connections.CompoundConnection)container);
                return;
            }
        }

        //-----------------------------------------------------------------------
        internal void RemoveComponent(Implementation.Components.Component component)
        {
            // Each pin is detached the same way whatever the owner type, and all of this happens
            // before the owner-specific removal.
            foreach (var pin in component.Pins)
            {
                // A pin with an entries connection is unplugged first; its entry is then set to
                // null whether or not it was plugged.
                var conn = PinHelper.GetEntriesConnection(pin);
                if (conn != null)
                {
                    PhysicalConnectionEditor.UnplugPinIfConnected(pin, conn);
                }
                EntryEditor.SetPinEntry(pin, null);
            }

            // The private overload is chosen by the owner's type. With an owner of any other type
            // the pins are still detached, but the component stays in its owner.
            if (component.Owner is Implementation.Modules.Module)
            {
                RemoveComponent(component, (Implementation.Modules.Module)component.Owner);
                return;
            }

            if (component.Owner is Implementation.Connections.CompoundConnection)
            {
                RemoveComponent(component, (Implementation.Connections.CompoundConnection)component.Owner);
                return;
            }
        }
    }
}

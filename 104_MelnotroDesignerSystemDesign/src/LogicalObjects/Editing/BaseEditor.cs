/*
 * Collects the commands produced by edits through one of two paths. If a delegate is supplied,
 * each command is handed to it. Otherwise each command goes into a private MultiCommand, which can
 * then be read back through Commands or GetMultiCommand. Editors elsewhere in this document pass
 * their own AddCommand as the delegate, so commands from nested editors end up in the parent's
 * store.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.Common.Interfaces;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Control;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal abstract class BaseEditor
    {
        private readonly MultiCommand commands;
        private readonly Action<ICommand> commandOutputer;

        internal BaseEditor(IPropertyCommandService propertyCommandService, Action<ICommand> commandOutputer)
        {
            PropertyCommandService = propertyCommandService;
            if (commandOutputer == null)
            {
                // commands must be assigned before GetCommandStorage is called on the next line;
                // otherwise that call would throw.
                commands = new MultiCommand();
                this.commandOutputer = GetCommandStorage().AddCommand;
            }
            else
            {
                this.commandOutputer = commandOutputer;
            }
        }

        protected IPropertyCommandService PropertyCommandService { get; }

        /// <summary>
        /// Throws when the editor was built with an outside delegate, because no store exists then,
        /// so Commands and GetMultiCommand only work in store mode.
        /// </summary>
        private MultiCommand GetCommandStorage()
        {
            if (commands == null)
            {
                throw new NotImplementedException($"Not Implemented for current mode");
            }

            return commands;
        }

        internal IEnumerable<ICommand> Commands => GetCommandStorage().Commands;

        internal ICommand GetMultiCommand()
        {
            var store = GetCommandStorage();
            // An empty store yields null rather than an empty command, so callers can tell that no
            // edit was recorded.
            return store.IsEmpty ? null : store;
        }

        protected void AddCommand(ICommand command)
        {
            // Null commands are dropped here, so helpers may return null for "no change" without
            // filtering it themselves.
            if (command != null)
            {
                commandOutputer(command);
            }
        }

        internal void SetProperty<TObject, TProperty>(TObject obj, Expression<Func<TObject, TProperty>> projection, TProperty value)
        {
            AddCommand(PropertyCommandService.GetCommand(obj, value, projection));
        }
    }
}

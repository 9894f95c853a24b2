/*
 * Turns property edits from interactive adapters into document commands. Each
 * ExecutePropertyChangeCommand overload adds one or more commands to a shared CommandBuilder,
 * usually followed by a visual invalidation, and then calls ExecuteContext. The builder is created
 * lazily for the adapter's Document and reused by every later call. ComponentCompositionService
 * must therefore be imported before the first edit.
 */
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Helpers;
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using ICommand = Melnotro.Infrastructure.Commands.Interfaces.ICommand;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public abstract class ChangeableObjectAdapter
    {
        private CommandBuilder commandBuilder;

        [Import]
        protected IComponentCompositionService ComponentCompositionService { get; set; }

        [Import]
        protected IPropertyCommandService PropertyCommandService { get; set; }
     
        /// <summary>
        /// Set once in the constructor and may be null, for example when a derived adapter is built
        /// without a host.
        /// </summary>
        protected DrawingDocument Document { get; private set; }


        protected ChangeableObjectAdapter(DrawingDocument document)
        {
            Document = document;
        }
        protected CommandBuilder CommandBuilder
        {
            get
            {
                // Imports are satisfied only once, when the builder is first created. If
                // ComponentCompositionService has not been imported yet, the SatisfyImportsOnce
                // call throws a NullReferenceException.
                if (commandBuilder == null)
                {                    
                    commandBuilder = new CommandBuilder(Document);
                    ComponentCompositionService.SatisfyImportsOnce(commandBuilder);
                }
                return commandBuilder;
            }
        }

        protected void ExecutePropertyChangeCommand<TItem, TParam>(TItem source, Expression<Func<TItem, TParam>> projection, TParam value) where TItem : DrawingDocumentItem
        {
            // The property change is added before the invalidation of the same item, and
            // ExecuteContext runs both.
            CommandBuilder.AddPropertyChangeCommand(source, projection, value);
            CommandBuilder.AddInvalidateVisualCommand(source);
            CommandBuilder.ExecuteContext();
        }

        protected void ExecutePropertyChangeCommand<TItem>(TItem source, ICommand command) where TItem : DrawingDocumentItem
        {
            CommandBuilder.AddCommand(command);
            CommandBuilder.AddInvalidateVisualCommand(source);
            CommandBuilder.ExecuteContext();
        }

        protected void ExecutePropertyChangeCommand(ICommand command)
        {
            // No invalidation is added here, so nothing in this overload redraws an item unless
            // the command itself does so.
            CommandBuilder.AddCommand(command);            
            CommandBuilder.ExecuteContext();
        }

        protected void ExecutePropertyChangeCommand<TItem, TParam>(ItemsHostDrawingDocumentItem host, TItem source, Expression<Func<TItem, TParam>> projection, TParam value, DrawingDocumentItemType? itemType = null)
        {
            CommandBuilder.AddPropertyChangeCommand(source, projection, value);
            // Invalidates the host rather than the changed item. The itemType is passed through
            // and is null when the caller omits it.
            CommandBuilder.AddInvalidateVisualCommand(host, itemType);
            CommandBuilder.ExecuteContext();
        }

        protected void ExecutePropertyChangeCommand(Action<CommandBuilder> commandCreator)
        {
            // The delegate adds its own commands, including any invalidation, before the builder's
            // context is executed.
            commandCreator(CommandBuilder);            
            CommandBuilder.ExecuteContext();
        }
    }
}

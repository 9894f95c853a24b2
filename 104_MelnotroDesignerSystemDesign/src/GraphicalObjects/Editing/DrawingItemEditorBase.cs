/*
 * Common base for drawing item editors. It keeps the editing data and the page being edited for
 * one edit session, raises EditEnded when the session closes, and runs command builders inside a
 * document transaction. Subclasses call OnBeginEdit first, add commands through
 * ExecuteInCurrentContext, and finish with OnEndEdit, which clears the session state.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing
{
    using System;
    using System.ComponentModel.Composition;
    using System.Linq;

    using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
    using Melnotro.Designer.SystemDesign.Interfaces.Editing;
    using Melnotro.Designer.SystemDesign.Properties;
    using Melnotro.Infrastructure.Commands.ComponentModel;
    using Melnotro.Infrastructure.Commands.Interfaces;
    using Melnotro.Infrastructure.Composition;
    using Melnotro.Infrastructure.Diagnosing.ExceptionHandling;
    using Melnotro.Infrastructure.Services;

    public abstract class DrawingItemEditorBase : IDrawingItemEditor
    {
        public abstract bool CanEdit(DrawingDocumentEditingData data);
        /// <summary>
        /// Imported by composition and used to satisfy the imports of each CommandBuilder created
        /// here and in subclasses.
        /// </summary>
        [Import]
        protected IComponentCompositionService ComponentCompositionService { get; set; }

        public DrawingDocumentEditingData EditingData { get; set; }

        [Import]
        protected IPropertyCommandService PropertyCommandService { get; set; }

        protected DrawingDocumentPage EditingPage { get; private set; }

        /// <summary>
        /// Defaults to 0 for every editor that does not override it.
        /// </summary>
        public virtual int Priority => 0;

        public virtual void OnBeginEdit(DrawingDocumentEditingData data)
        {
            this.EditingData = data;

            // Distinct keeps the order of first occurrence, so the first item's page wins; if the
            // first item has no page, the result is null and no page is set here.
            DrawingDocumentPage page =
                this.EditingData.EditingItems.Select(item => item.Item?.Page)
                    .Distinct()
                    .FirstOrDefault(); 

            if (page != null)
            {
                this.InitPage(page);
            }
        }

        protected void InitPage(DrawingDocumentPage page)
        {
            // The first page set stays for the whole session; later calls are ignored until
            // OnEndEdit clears EditingPage.
            if (EditingPage != null)
                return;

            this.EditingPage = page;

            this.InitPage();
        }

        /// <summary>
        /// Hook for subclasses, called once right after EditingPage is first assigned.
        /// </summary>
        protected virtual void InitPage()
        {
            
        }

        public virtual void OnEndEdit(bool cancel)
        {

            // The event is raised before the state is cleared, so handlers can still read
            // EditingData and EditingPage through the sender.
            this.EditEnded?.Invoke(this, new DrawingItemEditingEndedEventArgs(cancel));
            this.EditingData = null;
            this.EditingPage = null;
        }

        public event EventHandler<DrawingItemEditingEndedEventArgs> EditEnded;

        protected void UnselectItems()
        {
            if (EditingData?.UI?.Editing != null)
            {
                EditingData.UI.Editing.SelectedItems = null;
            }
        }

        protected void ExecuteInCurrentContext(Action<CommandBuilder, bool> action, bool cancelAction)
        {
            // A missing session or a cancelled action produces no transaction and no commands.
            if (this.EditingData == null | cancelAction)
            {
                return;
            }

            var commandContext = this.EditingData.Document.CommandContext;
            commandContext.BeginTransaction();
            try
            {

                // Commands are built against the page captured for this session.
                var commandBuilder = new CommandBuilder(this.EditingPage);

                this.ComponentCompositionService.SatisfyImportsOnce(commandBuilder);
                action.Invoke(commandBuilder, cancelAction);
                commandContext.Execute(commandBuilder.ToMultiCommand());
                commandContext.CommitTransaction();
            }
            catch (Exception)
            {
                // Any failure while building or executing rolls back the whole transaction, and
                // the exception is rethrown to the caller.
                commandContext.RollbackTransaction();
                throw;
            }
        }
    }
}

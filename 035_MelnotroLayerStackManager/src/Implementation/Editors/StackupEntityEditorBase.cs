using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.StackupModel;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    /// <summary>
    /// Base implementation for <see cref="IStackupEntityEditor"/>.
    /// </summary>
    public abstract class StackupEntityEditorBase: IStackupEntityEditorInternal
    {
        protected StackupEntityEditorBase([NotNull] IStackupDocumentInternal document)
        {
            this.Document = document;
            // The value comes from a virtual property called in the constructor, so an override
            // must not depend on fields of the derived class, which are not yet set at this point.
            this.EditingMode = this.DefaultEditingMode;
        }

        [NotNull]
        protected IStackupDocumentInternal Document { get; }

        [NotNull]
        protected IStackupDocumentServicesProvider DocumentServices => this.Document.DocumentServices;

        [NotNull]
        protected IStackupInfoService StackupInfoService => this.DocumentServices.StackupInfoService;

        /// <summary>
        /// Starts edit session.
        /// </summary>
        /// <param name="context">Contains extra information about changes in <see cref="IStackupEntityEditor"/> in general.</param>
        /// <returns>Editor scope that describes end of edit session.</returns>
        [NotNull]
        protected IEditorScope BeginEditorScope(object context = null)
        {
            // Callers must call Complete on the returned scope before disposing it for the session
            // to commit, as the edit methods do.
            return this.Document.BeginEditorScope(context);
        }

        /// <summary>
        /// Starts edit session with specific edit settings.
        /// </summary>
        /// <param name="editorConfig">Contains editor settings.</param>
        /// <param name="context">Contains extra information about transaction in general.</param>
        /// <returns>Editor scope that describes end of edit session.</returns>
        [NotNull]
        protected IEditorScope BeginEditorScope([NotNull] Action<EditorSettings> editorConfig, object context = null)
        {
            var scope = this.BeginEditorScope(context);
            // The settings are applied right after the scope opens and before any change is made
            // in it.
            editorConfig?.Invoke(scope.EditorSettings);
            return scope;
        }

        /// <summary>
        /// Defines default editing mode for implementation of the <see cref="IStackupEntityEditor"/> interface.
        /// </summary>
        protected virtual EditingMode DefaultEditingMode => EditingMode.Raw;

        /// <summary>
        /// Gets editor edit mode.
        /// </summary>
        public EditingMode EditingMode { get; private set; }

        /// <summary>
        /// Sets editor edit mode.
        /// </summary>
        /// <param name="editingMode">New edit mode.</param>
        public void SetEditingMode(EditingMode editingMode)
        {
            // Setting the current mode again returns early and opens no session.
            if (this.EditingMode == editingMode)
            {
                return;
            }

            this.EditingMode = editingMode;

            // An empty completed session is opened so that post-processing runs under the new
            // mode; switching to Cooked, for example, applies drill corrections at once.
            using (var scope = this.BeginEditorScope())
            {
                scope.Complete();
            }
        }

        /// <summary>
        /// Post process data changes inside editor edit session.
        /// </summary>
        /// <param name="transactionContext">Contains transaction context.</param>
        protected void PostProcessDataChanges(IStackupDataTransactionContext transactionContext)
        {
            this.PostProcessDataChangesImpl(transactionContext);
        }

        /// <summary>
        /// Post process data changes inside editor edit session.
        /// </summary>
        /// <param name="transactionContext">Contains transaction context.</param>
        protected virtual void PostProcessDataChangesImpl(IStackupDataTransactionContext transactionContext)
        {
        }

        IStackupDocument IStackupEntityEditor.Document => this.Document;
        IStackupDocumentInternal IStackupEntityEditorInternal.Document => this.Document;

        /// <summary>
        /// The explicit interface implementation routes document callbacks through the non-virtual
        /// wrapper into the virtual Impl method.
        /// </summary>
        void IStackupEntityEditorInternal.PostProcessDataChanges(IStackupDataTransactionContext transactionContext) => this.PostProcessDataChanges(transactionContext);
    }
}

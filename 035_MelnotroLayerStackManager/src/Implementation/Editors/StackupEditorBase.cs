/*
 * Lets an editor check or apply a replacement of the stackup data. CanUpdateStackup runs the
 * validation against the document's current stackup. UpdateStackup opens an editor scope,
 * validates against the scope's stackup, applies the data through the scope's data model and
 * completes the scope. Derived editors may override both the validation and the update step.
 */
using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Extensions;
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.LayerSchema;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public abstract class StackupEditorBase : StackupEntityEditorBase, IStackupEditorInternal
    {
        public StackupEditorBase(IStackupDocumentInternal document) : base(document)
        {
        }

        /// <summary>
        /// Null when the document has no document editor, and then the base validation rejects
        /// every update.
        /// </summary>
        protected ILayerEditorInternal LayerEditor => Document.DocumentEditor?.LayerEditor;

        public bool CanUpdateStackup(IStackupData stackupData)
        {
            return ValidateUpdateStackupOperation(Document.Stackup, stackupData) == null;
        }

        public void UpdateStackup(IStackupData stackupData)
        {
            using (var editor = BeginEditorScope(null))
            {
                // Validation runs against the scope's stackup rather than Document.Stackup, so the
                // check and the update use the same scope.
                var message = ValidateUpdateStackupOperation(editor.Stackup, stackupData);
                if (message != null)
                {
                    throw new Exception(message);
                }

                UpdateStackupOperation(editor, stackupData);

                // Complete is reached only after validation and the update step both succeed; if
                // either throws, the scope is disposed without Complete.
                editor.Complete();
            }
        }

        /// <summary>
        /// Contract: null means the operation is allowed and any other value is the error text.
        /// Both CanUpdateStackup and UpdateStackup test for null, so overrides must keep this.
        /// </summary>
        protected virtual string ValidateUpdateStackupOperation(IStackup stackup, IStackupData stackupData)
        {
            if (LayerEditor == null)
            {
                return "Layer editor is not available";
            }
            return null;
        }

        protected virtual void UpdateStackupOperation(IEditorScope editorScope, IStackupData stackupData)
        {
            editorScope.StackupDataModel.UpdateStackup(stackupData);
        }

    }
}

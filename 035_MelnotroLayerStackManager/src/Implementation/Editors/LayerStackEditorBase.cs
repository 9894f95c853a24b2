/*
 * Validates and then applies edits to the set of layer stacks in a stackup: inserting a default or
 * a supplied stack, moving, updating and deleting. Each public mutating method opens an editor
 * scope and runs the matching virtual Validate method against the scope's stackup. If that returns
 * a message, the method throws it. Otherwise it runs the matching virtual Operation method on the
 * scope's data model and completes the scope. Each Can method runs the same validation against
 * Document.Stackup without opening a scope. Derived classes override the protected virtual pairs
 * to add rules or change how an edit is applied.
 */
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.LayerStackManager.Implementation.DataSource;
using Melnotro.LayerStackManager.Services;
using System;
using System.Linq;

namespace Melnotro.LayerStackManager.Implementation.Editors
{
    public abstract class LayerStackEditorBase : StackupEntityEditorBase, ILayerStackEditorInternal
    {
        public LayerStackEditorBase(IStackupDocumentInternal document)
            : base(document)
        {
        }

        /// <summary>
        /// A null validation message means the action is allowed, so this returns true exactly when
        /// InsertDefaultStack would pass its check against the document's current stackup.
        /// </summary>
        public bool CanInsertDefaultStack(Guid? refStackId, bool insertBefore)
        {
            return ValidateInsertDefaultStackOperation(Document.Stackup, refStackId, insertBefore) == null;
        }

        public ILayerStack InsertDefaultStack(Guid? refStackId, bool insertBefore)
        {
            // Complete is reached only after validation and the operation both succeed. An
            // exception leaves the using block and disposes the scope without Complete.
            using (IEditorScope scope = BeginEditorScope())
            {
                // Only the default-stack insert sets this flag. It is set before validation, so it
                // is already on the scope's settings even when validation then throws.
                scope.EditorSettings.TransmissionLineEditorSettings.ResetCoplanarReferenceLayers = true;

                // Validation reads scope.Stackup rather than Document.Stackup, so it checks the
                // state seen inside this scope.
                string operationError = ValidateInsertDefaultStackOperation(scope.Stackup, refStackId, insertBefore);
                if (operationError != null)
                    throw new Exception(operationError);

                var result = InsertDefaultStackOperation(scope.StackupDataModel, refStackId, insertBefore);

                scope.Complete();

                return result;
            }
        }

        public bool CanInsertStack(ILayerStackData layerStackData, Guid? refStackId, bool insertBefore)
        {
            return ValidateInsertStackOperation(Document.Stackup, layerStackData, refStackId, insertBefore) == null;
        }

        public ILayerStack InsertStack(ILayerStackData layerStackData, Guid? refStackId, bool insertBefore)
        {
            using (IEditorScope scope = BeginEditorScope())
            {
                string operationError = ValidateInsertStackOperation(scope.Stackup, layerStackData, refStackId, insertBefore);
                if (operationError != null)
                    throw new Exception(operationError);

                var result = InsertStackOperation(scope.StackupDataModel, layerStackData, refStackId, insertBefore);

                scope.Complete();

                return result;

            }
        }

        public bool CanMoveStack(Guid stackId, Guid refStackId, bool insertBefore)
        {
            return ValidateMoveStackOperation(Document.Stackup, stackId, refStackId, insertBefore) == null;
        }

        public void MoveStack(Guid stackId, Guid refStackId, bool insertBefore)
        {
            using (IEditorScope scope = BeginEditorScope())
            {
                string operationError = ValidateMoveStackOperation(scope.Stackup, stackId, refStackId, insertBefore);
                if (operationError != null)
                    throw new Exception(operationError);

                MoveStackOperation(scope.StackupDataModel, stackId, refStackId, insertBefore);

                scope.Complete();
            }
        }

        public bool CanUpdateStack(ILayerStackData layerStackData)
        {
            return ValidateUpdateStackOperation(Document.Stackup, layerStackData) == null;
        }

        public void UpdateStack(ILayerStackData layerStackData)
        {
            using (IEditorScope scope = BeginEditorScope())
            {
                string operationError = ValidateUpdateStackOperation(scope.Stackup, layerStackData);
                if (operationError != null)
                    throw new Exception(operationError);

                UpdateStackOperation(scope.StackupDataModel, layerStackData);

                scope.Complete();
            }
        }

        public bool CanDeleteStack(Guid stackId)
        {
            return ValidateDeleteStackOperation(Document.Stackup, stackId) == null;
        }

        public void DeleteStack(Guid stackId)
        {
            using (IEditorScope scope = BeginEditorScope())
            {
                string operationError = ValidateDeleteStackOperation(scope.Stackup, stackId);
                if (operationError != null)
                    throw new Exception(operationError);

                DeleteStackOperation(scope.StackupDataModel, stackId);

                scope.Complete();
            }
        }


        /// <summary>
        /// A null refStackId passes, and insertBefore is not checked. Where the stack lands for a
        /// null reference is decided by InsertLayerStack.
        /// </summary>
        protected virtual string ValidateInsertDefaultStackOperation(IStackup stackup, Guid? refStackId, bool insertBefore)
        {
            if (refStackId.HasValue && !stackup.Stacks.ContainsKey(refStackId.Value))
                return string.Format("Reference stack not found: {0}", refStackId.Value);

            return null;
        }

        protected virtual ILayerStack InsertDefaultStackOperation(StackupDataModel stackupDataModel, Guid? refStackId, bool insertBefore)
        {
            IStackup stackup = stackupDataModel.Stackup;
            // An empty stackup gets a MainBoard stack, and every later default insert gets a
            // Component stack. For example, with zero stacks the result is a MainBoard stack named
            // "Main Board Stack".
            LayerStackType layerStackType = (stackup.Stacks.Count == 0 ? LayerStackType.MainBoard : LayerStackType.Component);

            LayerStackData layerStackData = CreateDefaultStackData(stackup, layerStackType);

            return stackupDataModel.InsertLayerStack(layerStackData.Id, layerStackData, refStackId, insertBefore);
        }

        /// <summary>
        /// The checks run in a fixed order: empty id, then missing reference, then duplicate id.
        /// The first one that fails supplies the message.
        /// </summary>
        protected virtual string ValidateInsertStackOperation(IStackup stackup, ILayerStackData layerStackData, Guid? refStackId, bool insertBefore)
        {
            if (layerStackData.Id.Equals(Guid.Empty))
                return "Stack id can not be empty";

            if (refStackId.HasValue && !stackup.Stacks.ContainsKey(refStackId.Value))
                return string.Format("Reference stack not found: {0}", refStackId.Value);

            // If the new id equals an existing refStackId, the reference check passes and this
            // duplicate check then rejects it.
            if (stackup.Stacks.ContainsKey(layerStackData.Id))
                return string.Format("Duplicate stack id: {0}", layerStackData.Id);

            return null;
        }

        protected virtual ILayerStack InsertStackOperation(StackupDataModel stackupDataModel, ILayerStackData layerStackData, Guid? refStackId, bool insertBefore)
        {
            return stackupDataModel.InsertLayerStack(layerStackData.Id, layerStackData, refStackId, insertBefore);
        }

        /// <summary>
        /// Both ids must already exist in the stackup. insertBefore only chooses the side of the
        /// reference in MoveLayerStack.
        /// </summary>
        protected virtual string ValidateMoveStackOperation(IStackup stackup, Guid stackId, Guid refStackId, bool insertBefore)
        {
            if (!stackup.Stacks.ContainsKey(stackId))
                return string.Format("Stack not found: {0}", stackId);

            if (!stackup.Stacks.ContainsKey(refStackId))
                return string.Format("Reference stack not found: {0}", refStackId);

            return null;
        }

        protected virtual void MoveStackOperation(StackupDataModel stackupDataModel, Guid stackId, Guid refStackId, bool insertBefore)
        {
            stackupDataModel.MoveLayerStack(stackId, refStackId, insertBefore);
        }

        /// <summary>
        /// Only the existence of the stack id is checked here, and the rest of the supplied data is
        /// passed through unvalidated.
        /// </summary>
        protected virtual string ValidateUpdateStackOperation(IStackup stackup, ILayerStackData layerStackData)
        {
            if (!stackup.Stacks.ContainsKey(layerStackData.Id))
                return string.Format("Stack not found: {0}", layerStackData.Id);

            return null;
        }

        protected virtual void UpdateStackOperation(StackupDataModel stackupDataModel, ILayerStackData layerStackData)
        {
            stackupDataModel.UpdateLayerStack(layerStackData.Id, layerStackData);
        }

        /// <summary>
        /// With stacks {A}, deleting A returns the "not allowed" message. With {A, B}, deleting A
        /// returns null. So deletion through this editor never empties the stackup.
        /// </summary>
        protected virtual string ValidateDeleteStackOperation(IStackup stackup, Guid stackId)
        {
            if (!stackup.Stacks.ContainsKey(stackId))
                return string.Format("Stack not found: {0}", stackId);

            if (stackup.Stacks.ContainsKey(stackId) && stackup.Stacks.Count == 1)
                return "Removing default stack is not allowed";

            return null;
        }

        protected virtual void DeleteStackOperation(StackupDataModel stackupDataModel, Guid stackId)
        {
            stackupDataModel.DeleteLayerStack(stackId);
        }

        /// <summary>
        /// A fresh Guid is generated for each call, and only Id and Name are set here.
        /// </summary>
        protected virtual LayerStackData CreateDefaultStackData(IStackup stackup, LayerStackType stackType)
        {
            LayerStackData layerStackData = new LayerStackData
            {
                Id = Guid.NewGuid(),

                Name = CreateNewStackName(stackup, stackType)
            };

            return layerStackData;
        }

        /// <summary>
        /// The main-board name is returned without checking for an existing stack that has the same
        /// name.
        /// </summary>
        protected virtual string CreateNewStackName(IStackup stackup, LayerStackType stackType)
        {
            if (stackType == LayerStackType.MainBoard)
                return "Main Board Stack";

            const string defaultBaseName = "Stack";

            // index starts at 0 and is incremented before use, so the first candidate is "Stack1".
            // Names are compared ignoring case. For example, with existing names "Stack1" and
            // "stack2", the loop tries Stack1 and Stack2, both of which match, and returns
            // "Stack3".
            int index = 0;
            string name;
            do
            {
                index++;

                name = string.Format("{0}{1}", defaultBaseName, index);

            } while (stackup.Stacks.Any(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase)));

            return name;
        }
    }
}

/*
 * Base class for undoable document operations. Each subclass overrides Execute and Rollback to
 * redo or undo its change through the parent stack's DocumentViewInstance, then calls AfterExecute
 * or AfterRollback, which apply the matching camera snapshot and mark the document modified. The
 * camera before-state is taken at construction, and the after-state is captured in Finalize only
 * when a before-state was given. CanAppend and Append let consecutive operations in some keyboard
 * groups merge into one undo step.
 */
using System.Collections.Generic;
using CSharpPlugin.Parts.Camera;

namespace CSharpPlugin.Operations
{
    public class Operation
    {
        public OperationsStack ParentStack { get; private set; }
        public CameraState CameraStateBefore { get; protected set; }  //Камера до совершения действия (или null, если действие не делает её откат)
        public CameraState CameraStateAfter { get; protected set; }   //Камера после совершения действия (или null, если действие не делает её откат)
        public AppendingGroup Group { get; protected set; }           //Для классификации невидимой группировки

        /// <summary>
        /// Only these keyboard groups can merge. Panel groups, orientation, type and NoGroup never
        /// pass the base CanAppend check.
        /// </summary>
        private HashSet<AppendingGroup> appendableGroups = new HashSet<AppendingGroup>()
        {
            AppendingGroup.XOffsetByKeyboard,
            AppendingGroup.YOffsetByKeyboard,
            AppendingGroup.ZOffsetByKeyboard,
            AppendingGroup.RotationByKeyboard
        };


        public enum AppendingGroup
        {
            NoGroup = 0,

            #region By panel
            XOffsetByPanel,
            YOffsetByPanel,
            ZOffsetByPanel,
            RotationByPanel,
            OrientationByPanel,
            TypeByPanel,
            #endregion

            #region By keyboard
            XOffsetByKeyboard,
            YOffsetByKeyboard,
            ZOffsetByKeyboard,
            RotationByKeyboard,
            OrientationByKeyboard,
            TypeByKeyboard
            #endregion
        }


        public Operation(OperationsStack parentStack, CameraState cameraStateBefore)
        {
            ParentStack = parentStack;
            // A null camera state turns off camera restore for this operation. Otherwise a new
            // CameraState is built from the argument rather than keeping the caller's reference.
            CameraStateBefore = cameraStateBefore == null ? null : new CameraState(cameraStateBefore);
            Group = AppendingGroup.NoGroup;
        }

        /// <summary>
        /// Merging needs equal groups and a group listed in appendableGroups. For example, two
        /// XOffsetByKeyboard operations give true, while two XOffsetByPanel operations give false.
        /// </summary>
        public virtual bool CanAppend(Operation operation)
        {
            if (Group != operation.Group)
            {
                return false;
            }
            return appendableGroups.Contains(operation.Group);
        }

        public virtual void Append(Operation operation)
        {
        }

        /// <summary>
        /// Records the current camera as the after-state only when a before-state exists, so both
        /// snapshots are set or both are null. The base version always reports changes; subclasses
        /// may compare states instead.
        /// </summary>
        public virtual void Finalize(out bool hasChanges)
        {
            if (CameraStateBefore != null)
            {
                CameraStateAfter = new CameraState(ParentStack.DocumentViewInstance.CurrentCameraState);
            }
            hasChanges = true;
        }

        protected virtual void AfterRollback()
        {
            ApplyCameraStateBefore();
            //Обновляем флаг modified (обязательно ПОСЛЕ того, как мы уже красиво всё переключили и всё сделали)
            ParentStack.DocumentViewInstance.Document.SetModified(true);
        }

        protected virtual void AfterExecute()
        {
            ApplyCameraStateAfter();
            //Обновляем флаг modified (обязательно ПОСЛЕ того, как мы уже красиво всё переключили и всё сделали)
            ParentStack.DocumentViewInstance.Document.SetModified(true);
        }

        /// <summary>
        /// Sends the snapshot to the view as a Command_CameraApplyState command, serialized with
        /// AsString. Does nothing when no snapshot was taken.
        /// </summary>
        public void ApplyCameraStateBefore()
        {
            if (CameraStateBefore != null)
            {
                ParentStack.DocumentViewInstance.ProcessCommand(new Command(
                    Command.CommandType.Command_CameraApplyState, 0, 0, CameraStateBefore.AsString(), null, null));
            }
        }

        public void ApplyCameraStateAfter()
        {
            if (CameraStateAfter != null)
            {
                ParentStack.DocumentViewInstance.ProcessCommand(new Command(
                    Command.CommandType.Command_CameraApplyState, 0, 0, CameraStateAfter.AsString(), null, null));
            }
        }

        //Откат действия
        public virtual void Rollback()
        {

        }

        //Повтор действия
        public virtual void Execute()
        {

        }

        //Проверка на наличие изменений
        public virtual bool HasChanges()
        {
            return true;
        }
    }
}

/*
 * Attaches children to a host item or detaches them as one undoable command. Execute and Rollback
 * both wrap the work in the parent's BeginInitialize/EndInitialize pair and run the opposite
 * branch for each other. Add sets each child's Parent before handing the array to the host; Remove
 * and Delete do this in reverse order. With AutoPosition, the host's RelativePositionBehavior
 * instances place new children and record the host bounds. Removal later compares against those
 * recorded bounds. An optional factory builds an extra command for removed children, and Rollback
 * undoes that command too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Infrastructure.Commands.Implementation;
using System.Diagnostics;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Types;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    [DebuggerDisplay("{DebugInfo}")]
    public class AddOrRemoveChildrenCommand : CommandBase
    {
        /// <summary>
        /// Optional factory, used only on the remove path. It receives the array just detached and
        /// its command runs right after detaching.
        /// </summary>
        private readonly Func<DrawingDocumentItem[], ICommand> childCommandCreator;
        /// <summary>
        /// Commands from childCommandCreator during the current Execute, kept so Rollback can undo
        /// them after the children return.
        /// </summary>
        private readonly List<ICommand> childCommandsExecuted = new List<ICommand>();
        private readonly Placement placement;
        private readonly ModifyAction action;
        private readonly ItemsHostDrawingDocumentItem parent;
        /// <summary>
        /// Not readonly because Delete replaces it with the parent's full child list.
        /// </summary>
        private DrawingDocumentItem[] children;
        /// <summary>
        /// Assigned only in SetPositionToChildren, so removal compares against the bounds from this
        /// instance's last auto-positioned add, or the default Rect if none.
        /// </summary>
        private Rect oldParentBounds;

        /// <summary>
        /// The other constructors chain here. Used alone, it leaves parent and children unset.
        /// </summary>
        public AddOrRemoveChildrenCommand(ModifyAction action, Placement placement)
        {
            this.action = action;
            this.placement = placement;
        }

        public AddOrRemoveChildrenCommand(ModifyAction action, 
            ItemsHostDrawingDocumentItem parentItem, 
            DrawingDocumentItem childItem,Placement placement = Placement.Default):this(action,placement)
        {
            parent = parentItem;
            children = new[] {childItem};
        }

        public AddOrRemoveChildrenCommand(ModifyAction action,
            ItemsHostDrawingDocumentItem parentItem,
            DrawingDocumentItem[] childItems, Placement placement = Placement.Default) : this(action,placement)
        {
            parent = parentItem;
            children = childItems;
        }
        
        public AddOrRemoveChildrenCommand(ModifyAction action,
            ItemsHostDrawingDocumentItem parentItem,
            DrawingDocumentItem[] childItems,
            Func<DrawingDocumentItem[], ICommand> childCommandCreator,
            Placement placement = Placement.Default) : this(action,placement)
        {
            parent = parentItem;
            children = childItems;
            this.childCommandCreator = childCommandCreator;
        }

        public override void Execute()
        {
            parent.BeginInitialize();
            // Cleared so a repeated Execute tracks only the child commands from this run.
            childCommandsExecuted.Clear();
            switch (action)
            {
                case ModifyAction.Add:
                    AddChildren();
                    break;
                case ModifyAction.Remove:
                case ModifyAction.Delete:
                    RemoveChildren();
                    break;
            }
            parent.EndInitialize(true);
        }

        private void RemoveChildren()
        {
            if (action == ModifyAction.Delete)
            {
                // Delete ignores the supplied array and detaches every current child. The captured
                // array is what Rollback re-adds.
                children = (parent.Children).ToArray();
            }
            parent.RemoveChildren(children);
            foreach (DrawingDocumentItem child in children)
            {
                // Parent is cleared only after the host has dropped the children, the reverse of
                // AddChildren.
                child.Parent = null;
            }
            if (childCommandCreator != null)
            {
                ICommand childRemoveCommand = childCommandCreator(children);
                childCommandsExecuted.Add(childRemoveCommand);
                childRemoveCommand.Execute();
            }
            if (placement == Placement.AutoPosition)
            {
                //reposition item after host resize
                foreach (var positionBehaviour in parent.GetBehaviours<RelativePositionBehavior>())
                {
                    // Only behaviours that report a size change against the recorded bounds are
                    // asked to reposition.
                    if (positionBehaviour.IsHostBoundsChanged(parent, oldParentBounds))
                    {
                        positionBehaviour.ChangeHostBounds(parent, oldParentBounds);
                    }
                }                
            }
        }

        private void AddChildren()
        {
            foreach (DrawingDocumentItem child in children)
            {
                // Parent is set before the host receives the children, so the host sees them
                // already linked.
                child.Parent = parent;
            }
            parent.AddChildren(children);
            if (placement == Placement.AutoPosition)
            {
                SetPositionToChildren();
            }
        }

        private void SetPositionToChildren()
        {
            //set position to new children
            IEnumerable<RelativePositionBehavior> behaviours = parent.GetBehaviours<RelativePositionBehavior>();
            // Recorded before any child moves. RemoveChildren uses these bounds to detect a host
            // resize.
            oldParentBounds = parent.GetBounds();
            foreach (RelativePositionBehavior positionBehaviour in behaviours)
            {
                foreach (DrawingDocumentItem item in children)
                {
                    // A behaviour positions only the children it accepts. With several behaviours,
                    // each one visits every child.
                    if (positionBehaviour.CanApplyRelativePosition(item))
                    {
                        RelativePosition relativePosition = positionBehaviour.GetRelativePosition(item);
                        positionBehaviour.SetRelativePosition(item, relativePosition);
                    }
                }
            }
        }

        public override void Rollback()
        {
            parent.BeginInitialize();
            switch (action)
            {
                case ModifyAction.Add:
                    RemoveChildren();
                    break;
                case ModifyAction.Remove:
                case ModifyAction.Delete:
                    AddChildren();
                    break;
            }
            // Runs after the children are restored, so child commands are undone against the
            // re-attached items.
            foreach (ICommand childCommand in childCommandsExecuted)
            {
                childCommand.Rollback();
            }
            // Passes false where Execute passes true, then redraws the host with
            // FreezeInvalidateChildren set only for that one InvalidateVisual call.
            parent.EndInitialize(false);
            parent.FreezeInvalidateChildren = true;
            parent.InvalidateVisual();
            parent.FreezeInvalidateChildren = false;
        }

        /// <summary>
        /// Shown by DebuggerDisplay and returned by ToString.
        /// </summary>
        private string DebugInfo => $"{GetType().Name} Parent: {parent} Children count : {children.Length}";

        public override string ToString()
        {
            return DebugInfo;
        }
    }
}

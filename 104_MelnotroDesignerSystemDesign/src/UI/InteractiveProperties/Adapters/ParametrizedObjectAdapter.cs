/*
 * Adds parameter editing to adapters whose host item carries linked properties and whose logical
 * counterpart is a ParametrizedObject. GetParameters wraps the host's Parameters-group children in
 * parameter adapters. AddParameter and RemoveParameter each build a command list that changes the
 * logical Parameters collection, the host's children and the page together. ExecuteCommands runs
 * that list as one MultiCommand between BeginUpdate and EndUpdate on the document adapter. Without
 * a parametrizedObject, both AddParameter and RemoveParameter do nothing.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Specifications;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Rt_SystemDesign;
using Enumerable = System.Linq.Enumerable;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters
{
    public abstract class ParametrizedObjectAdapter<T> : DrawingObjectAdapter<T>
    where T : ItemsHostDrawingDocumentItem
    {
        private readonly T host;
        private readonly ParametrizedObject parametrizedObject;

        protected ParametrizedObjectAdapter(T host, ParametrizedObject parametrizedObject, DrawingDocumentAdapter document) : base(host, document)
        {
            this.host = host;
            this.parametrizedObject = parametrizedObject;
        }
        public IDrawingObjectParameter[] GetParameters()
        {
            // Keeps only LinkedPropertyDocumentItem children in the Parameters group and wraps
            // each one. Every call builds a fresh array of new adapters.
            var parameterItems = Enumerable.ToArray(Enumerable.OfType<IDrawingObjectParameter>(Enumerable.Select(Enumerable.Where(Enumerable.OfType<LinkedPropertyDocumentItem>(host.Children), item => item.Group == LinkedPropertyGroupType.Parameters), item => new DrawingObjectParameterAdapter<Parameter>(item))));

            foreach (var item in parameterItems)
            {
                // New adapters have no imports until composed here.
                ComponentCompositionService.SatisfyImportsOnce(item);
            }

            return parameterItems;
        }
        public void AddParameter(string name, string value)
        {
            if (parametrizedObject == null) return;

            // The logical identity comes from the logical document, while the drawing item below
            // takes its own id from the drawing document.
            var parameter = new Parameter(GenLogicalObjectIdentity(), name, value);

            // Binds the parameter's Name and Value for display. The item starts hidden and
            // autopositioned.
            var drawingParameter = new LinkedPropertyDocumentItem(host.Document.GenItemId(), host, parameter, "Name", "Value")
            {
                Group = LinkedPropertyGroupType.Parameters,
                IsVisible = false,
                Autoposition = true,
                ShowPropertyName = true,
                Document = host.Document,
            };

            // Runs before the size and bounds below are read, so spacing uses the item as styled.
            PrimitiveService.SetUserDefaultsToPrimitive(drawingParameter);

            // Prefers the host acting as its own position provider, then falls back to a behaviour
            // on the host. When neither exists, placement is done by hand below.
            var relativePositionBehavior = host as IRelativePositionProvider<LinkedPropertyDocumentItem, LinkedItemRelativePosition> ??
                            (host as DrawingDocumentItem)?.GetBehaviour<RelativePositionBehavior<LinkedPropertyDocumentItem, LinkedItemRelativePosition>>();

            // Vertical step per collision, for example a height of 13 gives a step of 20.
            double space = 7 + drawingParameter.Size.Height;

            if (relativePositionBehavior == null)
            {
                // Starts above the host. For example, an item 13 high over a host 40 high gets Y
                // offset -60.
                drawingParameter.Offset = new Vector(0, -drawingParameter.GetBounds().Height - host.GetBounds().Height - 7);

                ExpressionSpecification<LinkedPropertyDocumentItem> expression =
                    new ExpressionSpecification<LinkedPropertyDocumentItem>(item => item.Group == LinkedPropertyGroupType.Parameters || item.Group == LinkedPropertyGroupType.Other);

                // The sibling bounds are taken once. Only the new item moves in the loop.
                Rect[] rects = Enumerable.ToArray(Enumerable.Select(host.GetChildren(expression), item => item.GetBounds()));

                // Each overlap moves the item up one step, for example from -60 to -80 to -100,
                // until it overlaps nothing.
                while (Enumerable.Any(rects, r => drawingParameter.GetBounds().IntersectsWith(r)))
                {
                    drawingParameter.Offset = new Vector(drawingParameter.Offset.X, drawingParameter.Offset.Y - space);

                    // Stops near the top of the page even if an overlap remains, so the loop
                    // cannot run without end.
                    if (drawingParameter.Location.Y <= space)
                    {
                        break;
                    }
                }
            }

            // Order matters on execution: reset the position, add to the page, attach to the host,
            // add the logical parameter, then redraw.
            List<ICommand> commands = new List<ICommand>();

            if (relativePositionBehavior != null)
            {
                commands.Add(new ResetRelativePositionCommand(drawingParameter, relativePositionBehavior));
            }

            commands.Add(new AddOrRemoveDocumentItemCommand(host.Page, drawingParameter, Melnotro.Infrastructure.Commands.Types.AddOrRemoveOperation.Add));

            commands.Add(new AddOrRemoveChildrenCommand(Melnotro.Infrastructure.Commands.Types.ModifyAction.Add, host, drawingParameter, Placement.Default));

            commands.Add(new AddOrRemoveLogicalObjectCommand<Parameter>(parametrizedObject, parameter, Melnotro.Infrastructure.Commands.Types.AddOrRemoveOperation.Add, "Parameters"));

            commands.Add(new InvalidateVisualCommand(this, drawingParameter));

            ExecuteCommands(commands.ToArray());
        }
        public void RemoveParameter(string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName)) return;

            // Without a logical owner there is no Parameter to remove.
            if (parametrizedObject == null) return;

            // With duplicate names, the first match is used on both the logical and the drawing
            // side.
            var parameter = Enumerable.FirstOrDefault(parametrizedObject.Parameters, x => x.Name == parameterName);

            // The cast holds because GetParameters only creates
            // DrawingObjectParameterAdapter<Parameter> instances.
            var adapter = (DrawingObjectParameterAdapter<Parameter>)Enumerable.FirstOrDefault(GetParameters(), x => x.GetName() == parameterName);

            // Nothing is removed unless both the logical parameter and its drawing item are found.
            if (parameter == null || adapter == null) return;

            List<ICommand> commands = new List<ICommand>();

            var relativePositionBehavior = host as IRelativePositionProvider<LinkedPropertyDocumentItem, LinkedItemRelativePosition> ??
                            (host as DrawingDocumentItem)?.GetBehaviour<RelativePositionBehavior<LinkedPropertyDocumentItem, LinkedItemRelativePosition>>();

            // Removal runs in the reverse order of AddParameter, with the position reset last.
            commands.Add(new AddOrRemoveLogicalObjectCommand<Parameter>(parametrizedObject, parameter, Melnotro.Infrastructure.Commands.Types.AddOrRemoveOperation.Remove, "Parameters"));

            commands.Add(new AddOrRemoveChildrenCommand(Melnotro.Infrastructure.Commands.Types.ModifyAction.Remove, host, adapter.Property, Placement.Default));

            commands.Add(new AddOrRemoveDocumentItemCommand(host.Page, adapter.Property, Melnotro.Infrastructure.Commands.Types.AddOrRemoveOperation.Remove));

            if (relativePositionBehavior != null)
            {
                commands.Add(new ResetRelativePositionCommand(adapter.Property, relativePositionBehavior));
            }

            ExecuteCommands(commands.ToArray());
        }

        /// <summary>
        /// Reads parametrizedObject without a null check, so callers check it first as AddParameter
        /// does.
        /// </summary>
        protected LogicalDocument LogicalDocument { get { return parametrizedObject.Document; } }
        private int GenLogicalObjectIdentity()
        {
            return LogicalDocument.GenObjectId();
        }
        protected void ExecuteCommands(params ICommand[] commands)
        {
            DrawingDocumentAdapter.BeginUpdate();
            // The host's LinkedProperty items are invalidated after all given commands, so one
            // execution redraws every parameter label. When the host has no document, nothing
            // executes, but the begin and end update calls stay paired.
            MultiCommand mutilCommand = new MultiCommand();
            mutilCommand.AddCommands(commands);
            mutilCommand.AddCommand(new InvalidateVisualCommand(this, host, DrawingDocumentItemType.LinkedProperty));
            host.Document?.CommandContext.Execute(mutilCommand);
            DrawingDocumentAdapter.EndUpdate();
        }
    }
}

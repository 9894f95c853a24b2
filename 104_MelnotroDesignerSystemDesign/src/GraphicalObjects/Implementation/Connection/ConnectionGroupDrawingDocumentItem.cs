/*
 * Represents one connection on a drawing page as a group of child line segments and connection
 * points, tied to a LogicalConnection that supplies the designator, source project and connection
 * type when present. Two behaviours place the linked property labels: the slot-machine behaviour
 * handles the Parameters group, and the designator behaviour handles the rest. The designator
 * behaviour is anchored to a branch point chosen lazily on first use. Font and line style setters
 * push their values down to every matching descendant and invalidate it. The item also keeps the
 * list of module entries plugged into the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.AD;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.ExternalData;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Tool.Selection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Attributes;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Helpers;
using JetBrains.Annotations;
using RT_SystemDesign.ECO;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection
{
    public class ConnectionGroupDrawingDocumentItem : GroupDrawingDocumentItem,
        IRelativePositionProvider<LinkedPropertyDocumentItem, LinkedItemRelativePosition>,
        ILinkedPropertyBoundsProvider, ILineStyleHolder
    {
        /// <summary>
        /// Fallback connection type, used only while LogicalConnection is null.
        /// </summary>
        private readonly TSdConnectionType connectionType;
        private readonly List<ModuleEntry> moduleEntries;
        private FontStyle fontStyle;
        private LineStyle lineStyle;
        /// <summary>
        /// Same behaviour instance that is registered in the constructor, kept so designator
        /// positioning can be called without a lookup.
        /// </summary>
        private ConnectionDesignatorPositionBehaviour connectionDesignatorPosition;

        /// <summary>
        /// The branch point that anchors the designator label; it is stored in the designator
        /// behaviour, not in this item.
        /// </summary>
        public ConnectionPointDocumentItem DesignatorPoint
        {
            get { return connectionDesignatorPosition.BranchPoint; }
            set { connectionDesignatorPosition.BranchPoint = value; }
        }

        /// <summary>
        /// The module array is copied into a new list, so later Plug/UnPlug calls leave the
        /// caller's array alone. The Designator property is registered as a linked property source
        /// in the Designator group under its full expression name.
        /// </summary>
        public ConnectionGroupDrawingDocumentItem(int id, ModuleEntry[] moduleEntries,
            TSdConnectionType connectionType = TSdConnectionType.ctyPortToPort) : base(id, "")
        {
            RegisterBehaviour(new ParametersSlotMachineBehaviour());
            RegisterBehaviour(connectionDesignatorPosition = new ConnectionDesignatorPositionBehaviour());
            this.connectionType = connectionType;
            this.moduleEntries = new List<ModuleEntry>(moduleEntries);
            PropertySources.Add("Designator", new PropertySettings(
                ExpressionHelper.GetFullPropertyName(() => Designator), true)
            { GroupType = LinkedPropertyGroupType.Designator });
        }

        [ObservableProperty]
        public string Designator
        {
            // Without a logical connection, the label reads "Connection", and writes are dropped
            // without raising a change notification.
            get { return LogicalConnection?.Designator ?? "Connection"; }
            set
            {
                if (LogicalConnection == null)
                {
                    return;
                }

                LogicalConnection.Designator = value;
                OnPropertyChanged(() => Designator);
            }
        }

        public FontStyle FontStyle
        {
            get { return fontStyle; }
            // There is no equality check here, so setting the same style again still reapplies it
            // to all linked property descendants and invalidates them.
            set
            {
                fontStyle = value;
                ApplyFontStyleToChildren();
            }
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.ConnectionGroup;

        public LineStyle LineStyle
        {
            get { return lineStyle; }
            set
            {
                // An unchanged value skips both ActualizeLineStyle and the push to children.
                if (lineStyle == value)
                {
                    return;
                }
                lineStyle = value;
                ActualizeLineStyle(lineStyle);
                ApplyLineStyleToChildren();
            }
        }

        /// <summary>
        /// Branches flagged IsBranch are ordered by the X of their midpoint, and their line
        /// children are ordered the same way. Each line contributes its first point, its midpoint
        /// and its second point. Example: a line from (0,0) to (10,0) yields (0,0), (5,0), (10,0).
        /// </summary>
        public override IEnumerable<Point> LinkedPropertySnapPoints
            =>
                GraphicConnectionHelper.GetBranches(this)
                    .Where(connection => connection.IsBranch)
                    .OrderBy(
                        connection => PointHelper.MiddlePoint(connection.FirstPosition, connection.SecondPosition).X)
                    .SelectMany(
                        branch =>
                            branch.Children.OfType<ConnectionDocumentItem>()
                                .OrderBy(
                                    line =>
                                        PointHelper.MiddlePoint(line.FirstPosition, line.SecondPosition).X)
                                .SelectMany(
                                    connection =>
                                        new[]
                                        {
                                            connection.FirstPosition,
                                            PointHelper.MiddlePoint(
                                                connection.FirstPosition,
                                                connection.SecondPosition),
                                            connection.SecondPosition
                                        }));

        public LogicalConnection LogicalConnection { get; set; }

        public IReadOnlyList<ModuleEntry> ModuleEntries => moduleEntries;

        public string Source
        {
            // Returns null when there is no logical connection or it is not an
            // IExternalDataConsumer; the setter writes only a value that differs.
            get { return (LogicalConnection as IExternalDataConsumer)?.Source.SourceProject; }
            set
            {
                if (LogicalConnection == null)
                {
                    return;
                }
                var dataConsumer = LogicalConnection as IExternalDataConsumer;
                if ((dataConsumer != null) && (dataConsumer.Source.SourceProject != value))
                {
                    dataConsumer.Source.SourceProject = value;
                }
            }
        }

        public TSdConnectionType ConnectionType
        {
            // The logical connection's type takes precedence over the one given to the
            // constructor.
            get { return LogicalConnection?.ConnectionType ?? connectionType; }
        }

        /// <summary>
        /// The copy is a new empty group with a fresh id from the target document, no module
        /// entries and the port-to-port default type. This method does not carry over children,
        /// styles or the logical connection.
        /// </summary>
        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new ConnectionGroupDrawingDocumentItem(document.GenItemId(), new ModuleEntry[0]);
        }

        /// <summary>
        /// Bounds come from the designator behaviour, which first makes sure a designator point
        /// exists.
        /// </summary>
        public override Rect GetBounds() => GetLinkedPropertyBounds();


        /// <summary>
        /// Parameters labels are positioned by the slot-machine behaviour. Every other group goes
        /// through the designator behaviour, which needs the branch point, so the point is
        /// initialised first.
        /// </summary>
        public LinkedItemRelativePosition GetRelativePosition([NotNull] LinkedPropertyDocumentItem linkedProperty)
        {
            if (linkedProperty.Group == LinkedPropertyGroupType.Parameters)
            {
                return this.GetBehaviour<ParametersSlotMachineBehaviour>()
                    .GetRelativePosition(linkedProperty);
            }
            InitDesignatorPoint();
            return connectionDesignatorPosition.GetRelativePosition(linkedProperty);
        }

        public Rect GetLinkedPropertyBounds()
        {
            InitDesignatorPoint();
            return connectionDesignatorPosition.GetLinkedPropertyBounds();
        }

        public void PlugModuleEntry(ModuleEntry entry)
        {
            moduleEntries.Add(entry);
        }

        public IEnumerable<ConnectionPointDocumentItem> ConnectionPoints
            => Children.OfType<ConnectionPointDocumentItem>();

        /// <summary>
        /// Picks a branch point only while none is set, so a point assigned through DesignatorPoint
        /// is kept; the helper receives null as its second argument.
        /// </summary>
        private void InitDesignatorPoint()
        {
            if (DesignatorPoint == null)
            {
                DesignatorPoint = GraphicConnectionHelper.FindNewConnectionPointForConnectionDesignator(this, null);
            }
        }

        /// <summary>
        /// Only Parameters labels have a reset; labels in other groups are left unchanged.
        /// </summary>
        public void ResetPosition(LinkedPropertyDocumentItem linkedPropertyDocumentItem)
        {
            if (linkedPropertyDocumentItem.Group == LinkedPropertyGroupType.Parameters)
            {
                this.GetBehaviour<ParametersSlotMachineBehaviour>()
                    .ResetPosition(linkedPropertyDocumentItem);
            }
        }

        public void UnPlugModuleEntry(ModuleEntry entry)
        {
            moduleEntries.Remove(entry);
        }

        private void ApplyFontStyleToChildren()
        {
            this.ApplyToChild<LinkedPropertyDocumentItem>(this, item => item.PropertyFont = FontStyle);
        }

        /// <summary>
        /// Lines take the whole line style, while connection points only get its color written into
        /// their own line style object.
        /// </summary>
        private void ApplyLineStyleToChildren()
        {
            this.ApplyToChild<ConnectionDocumentItem>(this, item => { item.LineStyle = LineStyle; });
            this.ApplyToChild<ConnectionPointDocumentItem>(this, item =>
            {
                item.LineStyle.Color = LineStyle.Color;
            });
        }

        /// <summary>
        /// All descendants of host are flattened and snapshotted into an array before filtering;
        /// each match then gets the action and is invalidated.
        /// </summary>
        private void ApplyToChild<T>(ItemsHostDrawingDocumentItem host, Action<T> action)
            where T : DrawingDocumentItem
        {
            foreach (T connectionDocumentItem in GetAllChildrensFlat(host).ToArray().OfType<T>())
            {
                action?.Invoke(connectionDocumentItem);
                connectionDocumentItem.InvalidateVisual();
            }
        }

        /// <summary>
        /// Redraw is delegated to the children instead of the group itself.
        /// </summary>
        public override void InvalidateVisual() => InvalidateChildren();

        /// <summary>
        /// Writes go straight to the designator behaviour for any group, without initialising the
        /// designator point first.
        /// </summary>
        public void SetRelativePosition(LinkedPropertyDocumentItem item, LinkedItemRelativePosition position)
        {
            connectionDesignatorPosition.SetRelativePosition(item, position);
        }

        /// <summary>
        /// Every linked property accepts a relative position.
        /// </summary>
        public bool CanApplyRelativePosition(LinkedPropertyDocumentItem item) => true;
    }
}

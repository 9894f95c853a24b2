/*
 * Collects undoable commands that edit a drawing page and its logical model, then runs them as one
 * batch. The commands cover connection groups, branches, visual lines and points, module entries
 * and modules. Most public methods build nothing in the document themselves: they append commands
 * to the shared `commands` list, and the logical side comes from a LogicalCommandBuilder whose
 * commands are either appended at the end or sent straight into that list. Almost every decision
 * reads the document as it is when the command is built, not as the queued commands will leave it,
 * so the order of appends is the order of execution. ExecuteContext runs the list through the
 * document's command context and empties it; ToMultiCommand wraps the list instead. A few freshly
 * created items also get properties set directly, so that later steps see them before any command
 * has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.BaseCommands;
using Melnotro.Designer.SystemDesign.Commands.Implementation;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.LinkedProperty;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.Serialization.Document;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.PropertySets;
using Melnotro.Infrastructure.Commands.Types;
using Rt_SystemDesign;
using RT_SystemDesign.ECO;
using CornerPointItem = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.CornerPointItem;
using DrawingDocumentItem = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.DrawingDocumentItem;
using FillStyle = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle;
using LineStyle = Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders
{
    /// <summary>
    /// Построитель команд для рисования
    /// </summary>
    public class CommandBuilder
    {
        /// <summary>
        /// This class never assigns these three fields; MEF composition fills them through the
        /// Import attribute. A builder must therefore be composed before any method that uses
        /// defaults, property commands or linked properties is called.
        /// </summary>
        [Import]
        private IPrimitiveDefaultsService defaultsService;

        /// <summary>
        /// Every property change queued here goes through this service, including those queued by
        /// each LogicalCommandBuilder this class creates.
        /// </summary>
        [Import]
        private IPropertyCommandService propertyCommandService;

        /// <summary>
        /// Creates linked property items for groups, connection points and module entries. Create
        /// is called directly, while GetCreateLinkedPropertyCommand returns a command that is
        /// queued with the others.
        /// </summary>
        [Import]
        private ILinkedPropertyCreator propertyCreator;

        /// <summary>
        /// Страница, для которой строятся команды
        /// </summary>
        private readonly DrawingDocumentPage page;

        /// <summary>
        /// Документ, в котором устанавливаетсы устанавливаемые свойства
        /// </summary>
        private readonly DrawingDocument document;

        /// <summary>
        /// Команды и их параметры, которые необходимо выполнить
        /// </summary>
        private readonly List<ICommand> commands = new List<ICommand>();

        /// <summary>
        /// Создание построителя команд для документа
        /// </summary>
        /// <param name="page">Страница документа</param>
        public CommandBuilder(DrawingDocumentPage page)
            : this(page.Document)
        {
            // The chained constructor has already set the document. With the document-only
            // constructor, page stays null, and every page add or remove command built here
            // receives that null page.
            this.page = page;
        }

        /// <summary>
        /// Создание построителя команд для документа
        /// </summary>
        /// <param name="document">Документ</param>
        public CommandBuilder(DrawingDocument document)
        {
            // The document supplies fresh item ids (GenItemId), the logical document used by
            // logical edits, and the command context that executes the batch.
            this.document = document;
        }

        /// <summary>
        /// Контекст выполнения команд
        /// </summary>
        public ICommandContext CommandContext
        {
            // Read through to the document on each access, so the builder holds no context of its
            // own.
            get { return this.document.CommandContext; }
        }

        #region Connection Branch

        /// <summary>
        /// Создание ветви линии связи
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public ConnectionDocumentItem AddConnectionBranch(
            ConnectionPointDocumentItem point1,
            ConnectionPointDocumentItem point2,
            ConnectionGroupDrawingDocumentItem group)
        {
            // A Branch-type connection gets a fresh id. It is queued for the page, made a child of
            // the group, and then given its end points and the group's current line style. The
            // property commands come after the add, so they run on an item that is already in the
            // document.
            var branch = new ConnectionDocumentItem(this.document.GenItemId(), ConnectionDrawingItemTypes.Branch);

            this.AddCommand(new AddOrRemoveDocumentItemCommand(this.page, branch, AddOrRemoveOperation.Add));
            this.AddChild(branch, group);
            this.AddPropertyChangeCommand(branch, g => g.FirstPoint, point1);
            this.AddPropertyChangeCommand(branch, g => g.SecondPoint, point2);
            this.AddPropertyChangeCommand(branch, g => g.LineStyle, group.LineStyle);
            return branch;
        }

        #endregion Connection Branch

        #region Connection Point

        /// <summary>
        /// Only registers the point on the page. Parenting is left to the caller, for example
        /// through AddChild.
        /// </summary>
        public void AddConnectionPoint(ConnectionPointDocumentItem connectionPoint)
        {
            this.commands.Add(new AddOrRemoveDocumentItemCommand(this.page, connectionPoint, AddOrRemoveOperation.Add));
        }

        public void AddChangeConnectionPointPropertyCommand(
            ConnectionDocumentItem connection,
            ConnectionPointDocumentItem currentValue,
            ConnectionPointDocumentItem newValue)
        {
            // Only FirstPoint is compared. Any other currentValue, even one that is not an end of
            // this connection, leads to SecondPoint being replaced.
            if (connection.FirstPoint == currentValue)
            {
                this.AddPropertyChangeCommand(connection, l => l.FirstPoint, newValue);
                return;
            }

            this.AddPropertyChangeCommand(connection, l => l.SecondPoint, newValue);
        }

        #endregion Connection Point

        #region Connection Line

        /// <summary>
        /// Creates a Visual-type line as a child of the branch (default placement), adds it to the
        /// page, then queues its style and both end points. The returned item exists as an object
        /// at once, but it is in the document only after the commands run.
        /// </summary>
        public ConnectionDocumentItem AddVisualConnectionLine(
            ConnectionPointDocumentItem point1,
            ConnectionPointDocumentItem point2,
            ConnectionDocumentItem branch,
            LineStyle lineStyle)
        {
            var visualConnection = new ConnectionDocumentItem(
                this.document.GenItemId(),
                ConnectionDrawingItemTypes.Visual);

            this.commands.Add(new AddOrRemoveChildrenCommand(
                ModifyAction.Add,
                branch,
                visualConnection,
                Placement.Default));
            this.commands.Add(new AddOrRemoveDocumentItemCommand(this.page, visualConnection, AddOrRemoveOperation.Add));

            this.AddPropertyChangeCommand(visualConnection, c => c.LineStyle, lineStyle);
            this.AddPropertyChangeCommand(visualConnection, c => c.FirstPoint, point1);
            this.AddPropertyChangeCommand(visualConnection, c => c.SecondPoint, point2);

            return visualConnection;
        }

        #endregion Connection Line

        #region ConnectionGroup

        /// <summary>
        /// Compares the group's entries with the wanted set. Entries only in newEntries are plugged
        /// and entries only in the group are unplugged. For example, group {A, B} with new {B, C}
        /// plugs C and unplugs A, and leaves B alone. group.ModuleEntries is read now, so plug or
        /// unplug commands that are queued but not yet run are not taken into account.
        /// </summary>
        public void ChangeConnectionGroupEntries(ConnectionGroupDrawingDocumentItem group,
            IEnumerable<ModuleEntry> newEntries)
        {
            // newEntries is enumerated once here and then again for each group entry at 187, so a
            // lazy sequence is evaluated several times. An entry that appears twice in newEntries
            // but is absent from the group gets two plug commands.
            ModuleEntry[] entriesToPlug =
                newEntries.Where(c => !group.ModuleEntries.Contains(c))
                    .ToArray();

            ModuleEntry[] entriesToUnplug =
                group.ModuleEntries.Where(c => !newEntries.Contains(c))
                    .ToArray();

            // Plug commands are queued before unplug commands.
            foreach (ModuleEntry item in entriesToPlug)
            {
                this.AddPlugModuleEntryCommand(group, item);
            }

            foreach (ModuleEntry item in entriesToUnplug)
            {
                this.AddUnplugModuleEntryCommand(group, item);
            }
        }

        #endregion ConnectionGroup

        #region Connection Point

        /// <summary>
        /// Hands the whole new state to the property service, which returns the commands for it.
        /// They are appended unchanged.
        /// </summary>
        public void ChangeConnectionPoint(ConnectionPointDocumentItem point, PropertySet<ConnectionPointDocumentItem> newState)
        {
            this.AddCommands(this.propertyCommandService.GetCommands(point, newState));
        }

        /// <summary>
        /// Queues only a Position change. Lines attached to the point are not rerouted here.
        /// </summary>
        public void ChangeConnectionPointPosition(ConnectionPointDocumentItem point, Point position)
        {
            this.AddPropertyChangeCommand(point, p => p.Position, position);
        }

        #endregion Connection Point

        #region PinItem / LogicalObject

        /// <summary>
        /// Swaps what a connection point is pinned to, and keeps the group's plugged entries in
        /// step with the pin. The old module entry is unplugged before the pin change and the new
        /// one is plugged after it. With newPinItem null (as in DeleteConnectionGraphic) only the
        /// unplug and the pin change are queued. Pins that are not module entries change only the
        /// PinItem property.
        /// </summary>
        private void AddChangePinItemCommand(
            ConnectionPointDocumentItem connectionPoint,
            DrawingDocumentItem newPinItem)
        {
            // отцепляем модуль
            if (connectionPoint.PinItem is ModuleEntryDocumentItem)
            {
                this.AddUnplugModuleEntryCommand(
                    connectionPoint.ConnectionGroup,
                    (ModuleEntryDocumentItem)connectionPoint.PinItem);
            }

            this.AddPropertyChangeCommand(connectionPoint, p => p.PinItem, newPinItem);

            // прицепляем модуль
            if (newPinItem is ModuleEntryDocumentItem)
            {
                this.AddPlugModuleEntryCommand(connectionPoint.ConnectionGroup, (ModuleEntryDocumentItem)newPinItem);
            }
        }

        #endregion PinItem / LogicalObject

        #region Создание

        /// <summary>
        /// The entries are copied into an array when the group is constructed. The group is queued
        /// for the page but made a child of nothing.
        /// </summary>
        public ConnectionGroupDrawingDocumentItem CreateConnectionGroup(
            IEnumerable<ModuleEntry> entries,
            TSdConnectionType connectionType)
        {
            var group = new ConnectionGroupDrawingDocumentItem(this.document.GenItemId(), entries.ToArray(), connectionType);
            // добавляем объект в документ страницы
            this.AddCommand(new AddOrRemoveDocumentItemCommand(this.page, group, AddOrRemoveOperation.Add));
            return group;
        }

        /// <summary>
        /// Creates a branch end at position. What happens next depends on what pinItem is. If it is
        /// an existing connection point, that point is turned into a junction and returned in place
        /// of the new point. If it is a visual line, the line is split at the new point. Otherwise
        /// (a module entry or null) the new point is simply added to the page. In every case except
        /// the first, the new point becomes a child of the group.
        /// </summary>
        public ConnectionPointDocumentItem CreateConnectionPoint(
            Point position,
            Vector direction,
            DrawingDocumentItem pinItem,
            ConnectionGroupDrawingDocumentItem group,
            ConnectionDrawingItemTypes connectionItemType,
            TSdConnectionType connectionType)
        {
            // The point is selectable, and its id and defaults come from
            // CreateVisualConnectionPoint.
            ConnectionPointDocumentItem connectionPoint = this.CreateVisualConnectionPoint(
                position,
                direction,
                pinItem,
                connectionItemType,
                true,
                connectionType);
            this.defaultsService.SetUserDefaultsToPrimitive(connectionPoint);

            if (pinItem is ConnectionPointDocumentItem)
            {
                var originalPoint = (ConnectionPointDocumentItem)pinItem;
                // CreateSplitPoint reads connectionPoint.PinItem, so the pin must still be set at
                // this step. It is cleared directly on the object afterwards, outside any command,
                // and the temporary point is neither queued nor parented.
                this.CreateSplitPoint(connectionPoint);
                connectionPoint.PinItem = null;
                // The caller receives the existing junction point as the branch end, not the
                // object created above.
                return originalPoint;
            }

            if (pinItem is ConnectionDocumentItem)
            {
                // CreateSplitLine also reads PinItem, so the line is split before the pin is
                // cleared. Here the new point itself becomes the split point on that line.
                this.CreateSplitLine(connectionPoint);
                connectionPoint.PinItem = null;
            }
            else
            {
                this.AddConnectionPoint(connectionPoint);
            }

            this.AddChild(connectionPoint, group);

            return connectionPoint;
        }

        /// <summary>
        /// Создание для шаблона соединения новой ветви
        /// </summary>
        /// <param name="connectionTemplate"></param>
        /// <param name="path"></param>
        public void CreateNewBranch(ConnectionDocumentItem connectionTemplate, CornerPointItem[] path)
        {
            // Adds a branch to an existing group. The template's two end points give the
            // positions, directions and pins of the new branch's ends.
            IEnumerable<ConnectionPointDocumentItem> connectionPoints = connectionTemplate.ConnectionPoints;
            ConnectionPointDocumentItem originalPoint1 = connectionTemplate.FirstPoint;
            ConnectionPointDocumentItem originalPoint2 = connectionTemplate.SecondPoint;
            // The group is taken from the end pins that are existing connection items. Single()
            // throws unless exactly one end is pinned to such an item. If both ends sit on
            // connections, or neither does, the call fails.
            var group = connectionPoints
                .Select(p => p.PinItem)
                .OfType<ConnectionDocumentItemBase>()
                .Select(c => c.ConnectionGroup)
                .Single();
            // Holds the logical entries of those ends that are pinned to module entries: none, one
            // or two.
            var pins = connectionPoints
                .Select(p => p.PinItem)
                .OfType<ModuleEntryDocumentItem>()
                .Select(c => c.LogicalObject)
                .ToArray();

            // Marks the end that gets a linked property. An end qualifies if it is free or pinned
            // to a module entry. If both ends qualify, the second one wins.
            ConnectionPointDocumentItem designator = null;

            // For the end on the existing connection, CreateConnectionPoint returns the junction
            // point or the split point. For the other end it returns a new point that is already
            // queued as a child of the group.
            ConnectionPointDocumentItem newPoint1 = this.CreateConnectionPoint(
                originalPoint1.Position,
                originalPoint1.Direction,
                originalPoint1.PinItem,
                group,
                ConnectionDrawingItemTypes.Branch,
                group.ConnectionType);
            if (originalPoint1.PinItem == null || originalPoint1.PinItem is ModuleEntryDocumentItem)
            {
                designator = newPoint1;
            }

            ConnectionPointDocumentItem originalPoint2Copy = this.CreateConnectionPoint(
                originalPoint2.Position,
                originalPoint2.Direction,
                originalPoint2.PinItem,
                group,
                ConnectionDrawingItemTypes.Branch,
                group.ConnectionType);
            if (originalPoint2.PinItem == null || originalPoint2.PinItem is ModuleEntryDocumentItem)
            {
                designator = originalPoint2Copy;
            }

            // The branch runs from the first end to the second end, and its line style comes from
            // the group.
            ConnectionDocumentItem newBranch = this.AddConnectionBranch(newPoint1, originalPoint2Copy, group);

            // Parent is set directly so that code reading it before execution sees the group. The
            // AddChild commands that were already queued make the same link in the document.
            newPoint1.Parent = group;
            originalPoint2Copy.Parent = group;

            // Fills the new branch with corner points and visual lines along the drawn path.
            this.RebuildConnectionVisualPath(newBranch, newPoint1, originalPoint2Copy, path, group.LineStyle);

            // Цеперим модули
            foreach (var item in pins)
            {
                // Only module entries on the new ends are plugged. Entries already in the group
                // stay as they are.
                this.AddPlugModuleEntryCommand(group, item);
            }

            // создаем ветку
            Dictionary<ConnectionPointDocumentItem, DrawingDocumentItem> pointToPinItemMap =
                new Dictionary<ConnectionPointDocumentItem, DrawingDocumentItem>
                {
                    { newPoint1, originalPoint1.PinItem }, { originalPoint2Copy, originalPoint2.PinItem }
                };
            // The map pairs each new end with the original pin. This lets the logical step create
            // connection entries for free ends and module-entry ends and skip the end on the
            // existing connection.
            CreateLogicalBranch(pointToPinItemMap, pins, group.LogicalConnection);

            if (designator != null)
            {
                // Called immediately, and only for the designator end. CreateNewConnection instead
                // creates linked properties for the group and both ends.
                this.propertyCreator.Create(this.page, designator);
            }

            // PinItem is read now, so the module entries at either end are redrawn.
            this.AddEntryInvalidateVisualIfPinned(newPoint1);
            this.AddEntryInvalidateVisualIfPinned(originalPoint2Copy);

            this.AddInvalidateVisualCommand(newPoint1);
            this.AddInvalidateVisualCommand(originalPoint2Copy);
            this.AddInvalidateVisualCommand(group);
        }

        /// <summary>
        /// Puts the branch's module entries into the existing logical connection. For harness or
        /// cable connections it also adds connection entries for the new ends. The logical builder
        /// has no sink here, so all its commands are appended at the end, after every graphical
        /// command queued before this call.
        /// </summary>
        private void CreateLogicalBranch(
            Dictionary<ConnectionPointDocumentItem, DrawingDocumentItem> pointToPinItemMap,
            ModuleEntry[] moduleEntries,
            LogicalConnection connection)
        {
            LogicalCommandBuilder logicalEditor = new LogicalCommandBuilder(this.propertyCommandService);

            // размещаем сущности в соединении
            foreach (var item in moduleEntries)
            {
                logicalEditor.SetModuleEntryConnection(item, connection);
            }

            // Other connection kinds get no connection entries when a branch is added.
            if (ConnectionHelper.IsHarnessOrCable(connection))
            {
                this.CreateConnectionEntryByConnectionPoint(pointToPinItemMap, connection, logicalEditor);
            }

            this.commands.AddRange(logicalEditor.Commands);
        }

        /// <summary>
        /// Creates one logical connection entry for each end that is free or pinned to a module
        /// entry, mates it with that module entry if there is one, and then groups the entries.
        /// Ends pinned to connection items are filtered out, because those are splits of an
        /// existing branch.
        /// </summary>
        private void CreateConnectionEntryByConnectionPoint(
            Dictionary<ConnectionPointDocumentItem, DrawingDocumentItem> pointToPinItemMap,
            LogicalConnection connection,
            LogicalCommandBuilder editor)
        {
            // The cast throws for connections that are not CompoundConnection. Both callers reach
            // this method only after IsHarnessOrCable has returned true.
            CompoundConnection compoundConnection = (CompoundConnection)connection;
            List<Tuple<ConnectionEntry, ModuleEntry>> entries =
                new List<Tuple<ConnectionEntry, ModuleEntry>>();

            // joins && splits
            foreach (var item in pointToPinItemMap.Where(
                p => p.Value == null || p.Value is ModuleEntryDocumentItem))
            {
                // залезаем в логическое соединение
                ConnectionEntry newConnectionEntry = editor.CreateConnectionEntry(
                    compoundConnection,
                    this.document.LogicalDocument);

                // Null for a free end, which then gets an unmated entry with the default entry
                // type.
                ModuleEntryDocumentItem connectorModuleEntry = item.Value as ModuleEntryDocumentItem;
                if (connectorModuleEntry != null)
                {
                    // The connection entry takes the opposite type to the module entry: Plug gives
                    // Socket, and any other type gives Plug.
                    newConnectionEntry.EntryType =
                        connectorModuleEntry.EntryType == EntryType.Plug ? EntryType.Socket : EntryType.Plug;

                    // Спариваем объекты
                    editor.MateEntries(
                        connectorModuleEntry.LogicalObject,
                        newConnectionEntry,
                        compoundConnection,
                        this.document.LogicalDocument);
                }

                // Assigned directly on the point, not through a command, so the link exists before
                // the batch runs.
                item.Key.LogicalObject = newConnectionEntry;
                // A free end is paired with a null module entry when the entry groups are built.
                entries.Add(
                    new Tuple<ConnectionEntry, ModuleEntry>(newConnectionEntry, connectorModuleEntry?.LogicalObject));
            }

            // создаем группы сущностей
            editor.CreateConnectionEntriesGroups(compoundConnection, entries, this.document.LogicalDocument);
        }

        /// <summary>
        /// Создание для соедиинения шаблона
        /// (создание новой ветви и присоедения ее к группе)
        /// </summary>
        /// <param name="connectionTemplate"></param>
        /// <param name="path"></param>
        /// <param name="connectionType"></param>
        public void CreateNewConnection(ConnectionDocumentItem connectionTemplate, CornerPointItem[] path, TSdConnectionType connectionType)
        {
            // Builds a brand-new connection from a drawn template. It creates a group, two branch
            // ends, one branch and its visual path, then the logical connection, the plugged
            // entries, the linked properties and the redraws.
            IEnumerable<ConnectionPointDocumentItem> connectionPoints = connectionTemplate.ConnectionPoints;
            ConnectionPointDocumentItem originalPoint1 = connectionTemplate.FirstPoint;
            ConnectionPointDocumentItem originalPoint2 = connectionTemplate.SecondPoint;

            // The group starts with no entries, so the ChangeConnectionGroupEntries call further
            // down plugs every pin. Document is set and defaults are applied directly, because
            // group.LineStyle and group.LogicalConnection are read while the branch is built.
            ConnectionGroupDrawingDocumentItem group = this.CreateConnectionGroup(Enumerable.Empty<ModuleEntry>(), connectionType);
            group.Document = this.document;
            this.defaultsService.SetUserDefaultsToPrimitive(group);

            // Holds the logical entries of template ends that are pinned to module entries: zero,
            // one or two.
            var pins = connectionPoints
                .Select(p => p.PinItem)
                .OfType<ModuleEntryDocumentItem>()
                .Select(c => c.LogicalObject)
                .ToArray();

            // In a template either end can be pinned to a module entry, to an existing connection
            // (which gets split), or to nothing. The first end becomes the designator point.
            ConnectionPointDocumentItem newPoint1 = this.CreateConnectionPoint(
                originalPoint1.Position,
                originalPoint1.Direction,
                originalPoint1.PinItem,
                group,
                ConnectionDrawingItemTypes.Branch,
                connectionType);
            ConnectionPointDocumentItem newPoint2 = this.CreateConnectionPoint(
                originalPoint2.Position,
                originalPoint2.Direction,
                originalPoint2.PinItem,
                group,
                ConnectionDrawingItemTypes.Branch,
                connectionType);

            // The command records the change so it can be executed and undone. The direct
            // assignment makes DesignatorPoint hold newPoint1 already while the rest of the batch
            // is being built.
            this.AddPropertyChangeCommand(group, g => g.DesignatorPoint, newPoint1);
            group.DesignatorPoint = newPoint1;

            newPoint1.Parent = group;
            newPoint2.Parent = group;

            // The two new ends are linked into one branch, and then the path between them is
            // rebuilt from the template's corner points.
            ConnectionDocumentItem newBranch = this.AddConnectionBranch(newPoint1, newPoint2, group);
            this.RebuildConnectionVisualPath(newBranch, newPoint1, newPoint2, path, group.LineStyle);

            // создаем связь
            Dictionary<ConnectionPointDocumentItem, DrawingDocumentItem> pointToPinItemMap =
                new Dictionary<ConnectionPointDocumentItem, DrawingDocumentItem>
                {
                    { newPoint1, originalPoint1.PinItem }, { newPoint2, originalPoint2.PinItem }
                };

            // создаем логическое соединение
            LogicalConnection connection = this.CreateLogicalConnection(
                pointToPinItemMap, pins,
                connectionType);

            // The logical connection object is created now, and its own creation commands are
            // already queued. This command attaches it to the group.
            this.AddPropertyChangeCommand(group, g => g.LogicalConnection, connection);

            // цепляем сущности
            this.ChangeConnectionGroupEntries(group, pins);

            // Linked properties are created for the group and for both ends.
            this.propertyCreator.Create(this.page, group);
            this.propertyCreator.Create(this.page, newPoint1);
            this.propertyCreator.Create(this.page, newPoint2);

            // PinItem is still read from the document now, so only ends that sit on a module entry
            // redraw that entry.
            this.AddEntryInvalidateVisualIfPinned(newPoint1);
            this.AddEntryInvalidateVisualIfPinned(newPoint2);
            // The LinkedProperty type limits these redraws to linked property items of the two
            // points and the group.
            this.AddInvalidateVisualCommand(newPoint1, DrawingDocumentItemType.LinkedProperty);
            this.AddInvalidateVisualCommand(newPoint2, DrawingDocumentItemType.LinkedProperty);
            this.AddInvalidateVisualCommand(group, DrawingDocumentItemType.LinkedProperty);
        }

        /// <summary>
        /// Creates the logical connection and seats each module entry in it. Harness and cable
        /// connections get connection entries at the ends. Any other kind mates the two module
        /// entries directly, but only when there are exactly two; with zero or one, nothing is
        /// mated. The builder's commands are appended at the end.
        /// </summary>
        private LogicalConnection CreateLogicalConnection(
            Dictionary<ConnectionPointDocumentItem, DrawingDocumentItem> pointToPinItemMap,
            ModuleEntry[] moduleEntries, TSdConnectionType connectionType)
        {
            var logicalEditor = new LogicalCommandBuilder(this.propertyCommandService);
            LogicalConnection connection = logicalEditor.CreateConnection(connectionType, this.document.LogicalDocument);

            // размещаем сущности в соединении
            foreach (var item in moduleEntries)
            {
                logicalEditor.SetModuleEntryConnection(item, connection);
            }

            if (ConnectionHelper.IsHarnessOrCable(connection))
            {
                this.CreateConnectionEntryByConnectionPoint(pointToPinItemMap, connection, logicalEditor);
            }
            // спариваем сущности
            else if (moduleEntries.Length == 2)
            {
                // With exactly two entries, First() and Last() are the two distinct items of the
                // array.
                logicalEditor.MateEntries(moduleEntries.First(),
                    moduleEntries.Last(),
                    connection,
                    this.document.LogicalDocument);
            }

            this.commands.AddRange(logicalEditor.Commands);

            return connection;
        }

        /// <summary>
        /// Splits a branch at a point pinned to one of the branch's visual lines. The original
        /// branch is cut at the split point, and everything between that line and the branch's
        /// second end moves into a new branch that runs from the split point to the old second end.
        /// The pinned line stays in the original branch.
        /// </summary>
        public void CreateSplitLine(ConnectionPointDocumentItem splitPoint)
        {
            ConnectionDocumentItem pinItem = (ConnectionDocumentItem)splitPoint.PinItem;
            var group = pinItem.ConnectionGroup;
            // BranchItem is the branch that owns the pinned visual line, and its ConnectionGroup
            // receives the new branch.
            var originalBranch = pinItem.BranchItem;
            // The new branch starts at the split point and ends at the original branch's second
            // end, which is read now, before the change at 576 is queued.
            ConnectionDocumentItem newBranch = this.AddConnectionBranch(splitPoint, originalBranch.SecondPoint, group);

            // передобавляем дочерние элементы динии связи в новый объект новой ветви
            // передобавление происходит до первой линии после другой линии передобавлять не будем
            DrawingDocumentItem currentNode = originalBranch.SecondPoint;
            // Starts at the single visual line of the original branch that touches its second end.
            // Single() throws if there is none or more than one. The walk alternates between lines
            // and points and moves each one to the new branch until it reaches the pinned line.
            // For example, on P1–L1–C1–L2–C2–L3–P2 split on L2, it moves L3 and C2 and stops with
            // currentNode at C2.
            for (DrawingDocumentItem item = originalBranch.SecondPoint.ConnectedLines
                .Single(p => p.Parent == originalBranch);
                item != pinItem;)
            {
                // Each move is a remove from the original branch followed by an add to the new
                // one, and both are queued.
                this.ChangeChild(item, originalBranch, newBranch);
                DrawingDocumentItem nextNode = GraphicConnectionHelper.GetNextNode(currentNode, item);
                currentNode = item;
                item = nextNode;
            }

            // currentNode is now the point next to the pinned line on the second-end side. The
            // cast requires that. A new visual line from the split point to that node closes the
            // new branch; if the walk ran zero times, the node is the second end itself.
            this.AddVisualConnectionLine(splitPoint, (ConnectionPointDocumentItem)currentNode, newBranch, group.LineStyle);

            // прикрепляем к разрыву последнюю линию
            if (pinItem.SecondPoint == currentNode)
            {
                // Whichever end of the pinned line faced currentNode is moved to the split point,
                // so the line now ends at the split.
                this.AddPropertyChangeCommand(pinItem, c => c.SecondPoint, splitPoint);
            }
            else
            {
                this.AddPropertyChangeCommand(pinItem, c => c.FirstPoint, splitPoint);
            }

            // The original branch now ends at the split point, which is also where the new branch
            // begins.
            this.AddPropertyChangeCommand(originalBranch, c => c.SecondPoint, splitPoint);
        }

        /// <summary>
        /// Создание точки разрыва
        /// </summary>
        /// <param name="splitPoint">Точка разрыва</param>
        public void CreateSplitPoint(ConnectionPointDocumentItem splitPoint)
        {
            // Turns an existing point on a branch into a junction. The argument only carries
            // PinItem, which must be that point, and the cast throws otherwise. The walk is the
            // same as in CreateSplitLine, but it stops at the point itself, which then leaves the
            // branch and becomes a group-level Branch point.
            ConnectionPointDocumentItem changeablePoint = (ConnectionPointDocumentItem)splitPoint.PinItem;
            ConnectionGroupDrawingDocumentItem group = changeablePoint.ConnectionGroup;
            var originalBranch = changeablePoint.BranchItem;
            // The new branch runs from the junction point to the original second end.
            ConnectionDocumentItem newBranch = this.AddConnectionBranch(changeablePoint, originalBranch.SecondPoint, group);

            // передобавляем дочерние элементы динии связи в новый объект новой ветви
            // передобавление происходит до первой линии после другой линии передобавлять не будем
            DrawingDocumentItem currentNode = originalBranch.SecondPoint;
            for (DrawingDocumentItem item = originalBranch.SecondPoint.ConnectedLines
                .Single(p => p.Parent == originalBranch);
                item != changeablePoint;)
            {
                this.ChangeChild(item, originalBranch, newBranch);
                DrawingDocumentItem nextNode = GraphicConnectionHelper.GetNextNode(currentNode, item);
                currentNode = item;
                item = nextNode;
            }

            // The point is moved from the branch's children to the group's children, because a
            // junction is shared by several branches.
            this.ChangeChild(changeablePoint, originalBranch, group);

            this.AddPropertyChangeCommand(changeablePoint, c => c.ConnectionItemType, ConnectionDrawingItemTypes.Branch);
            // The original branch is shortened to end at the junction.
            this.AddPropertyChangeCommand(originalBranch, c => c.SecondPoint, changeablePoint);
        }

        /// <summary>
        /// Builds a detached point with a fresh id and the document set. No command is queued, so
        /// the caller must add it to the page and to a parent. Defaults are applied first, so the
        /// explicit position, direction, pin, selectability and connection type override them.
        /// </summary>
        public ConnectionPointDocumentItem CreateVisualConnectionPoint(
            Point position,
            Vector direction,
            DrawingDocumentItem pinItem,
            ConnectionDrawingItemTypes connectionItemType,
            bool isSelectable = true,
            TSdConnectionType connectionType = TSdConnectionType.Harness)
        {
            ConnectionPointDocumentItem itemConnectionPoint = new ConnectionPointDocumentItem(this.document.GenItemId(),
                connectionItemType) { Document = this.document };
            this.defaultsService.SetUserDefaultsToPrimitive(itemConnectionPoint);
            itemConnectionPoint.Position = position;
            itemConnectionPoint.Direction = direction;
            itemConnectionPoint.PinItem = pinItem;
            itemConnectionPoint.Selectable = isSelectable;
            itemConnectionPoint.ConnectionType = connectionType;

            return itemConnectionPoint;
        }

        #endregion Создание

        #region Удаление

        #region Группы связей

        /// <summary>
        /// Removes all graphics of a group in this order: the branches, then the group's direct
        /// connection points, then its linked properties, then the group itself, and finally the
        /// group's logical connection reference is cleared. group.Children is only read here and
        /// the removals are queued, so looping over it is not disturbed.
        /// </summary>
        public void DeleteConnectionGraphic(ConnectionGroupDrawingDocumentItem group)
        {
            // Удаляются ветви группы
            foreach (var item in GraphicConnectionHelper.GetBranches(group))
            {
                // RemoveBranchConnection clears the branch's ends and removes its visual lines,
                // its corner points and the branch.
                this.RemoveBranchConnection(item);
            }

            // Отцепляются сущности, иначе они будут удалены вместе с группой
            foreach (var item in group.Children.OfType<ConnectionPointDocumentItem>())
            {
                // The point's own children are detached and removed from the page. Then its pin is
                // cleared, which also unplugs a module entry from the group.
                this.RemoveAllChilds(item);
                this.AddChangePinItemCommand(item, null);
                this.RemoveItem(item, ModifyAction.Remove);
                // PinItem is still the old pin at build time, because the change is only queued,
                // so the entry that was attached is redrawn.
                this.AddEntryInvalidateVisualIfPinned(item);
            }

            // Добавлено удаление "свойства соединения"
            foreach (var item in group.Children.OfType<LinkedPropertyDocumentItem>())
            {
                this.RemoveItem(item, ModifyAction.Remove);
            }

            // Удаляется группа
            this.RemoveItem(group, ModifyAction.Remove);
            // Redraws linked property items of the group after it is removed.
            this.AddInvalidateVisualCommand(group, DrawingDocumentItemType.LinkedProperty);

            // очистка логического соединения в свойстве
            this.AddPropertyChangeCommand(group, d => d.LogicalConnection, null);
        }

        /// <summary>
        /// Removes the group's logical connection. Without a given builder, a new one is made whose
        /// sink is commands.Add, so its commands land in this list right away. A builder passed in
        /// keeps whatever sink it has.
        /// </summary>
        private void DeleteConnectionLogic(
            ConnectionGroupDrawingDocumentItem group,
            LogicalCommandBuilder logicalEditor = null)
        {
            if (logicalEditor == null)
            {
                logicalEditor = new LogicalCommandBuilder(this.propertyCommandService, this.commands.Add);
            }

            logicalEditor.RemoveConnection(group.LogicalConnection);
        }

        private void DeleteConnection(
            ConnectionGroupDrawingDocumentItem group,
            LogicalCommandBuilder logicalEditor = null)
        {
            // The logical removal is queued before the graphics, and both read the group's current
            // state.
            this.DeleteConnectionLogic(group, logicalEditor);
            this.DeleteConnectionGraphic(group);
        }

        #endregion Группы связей

        #region Ветви связей

        /// <summary>
        /// Removes one branch. The links from its points to logical objects are cleared, the
        /// logical connection entries are removed, and then the graphics are removed.
        /// </summary>
        public void DeleteBranch(ConnectionDocumentItem branch)
        {
            // детачим точки от сущностей
            foreach (var p in branch.ConnectionPoints)
            {
                // These changes are only queued. DeleteBranchLogic therefore still sees each
                // point's LogicalObject and can remove those entries.
                this.AddPropertyChangeCommand(p, d => d.LogicalObject, null);
            }

            this.DeleteBranchLogic(branch);
            this.DeleteBranchGraphic(branch);
        }

        /// <summary>
        /// Removes the logical connection entries of the branch's points. Points without one are
        /// skipped. The builder has no sink, so its commands are appended after it finishes.
        /// </summary>
        public void DeleteBranchLogic(ConnectionDocumentItem branch)
        {
            LogicalCommandBuilder logicalEditor = new LogicalCommandBuilder(this.propertyCommandService);
            var entries = branch.ConnectionPoints.Where(p => p.LogicalObject != null)
                .Select(p => p.LogicalObject);
            logicalEditor.RemoveConnectionEntries(entries);

            this.commands.AddRange(logicalEditor.Commands);
        }

        public void DeleteBranchGraphic(ConnectionDocumentItem branch)
        {
            var group = branch.ConnectionGroup;
            // If another branch remains, only this branch is taken apart. If it is the group's
            // last branch, the whole group graphic is deleted instead.
            if (GraphicConnectionHelper.GetBranches(group).Any(b => b != branch))
            {
                this.RemoveBranchConnection(branch);

                // Plain ends are removed with their children. A junction end is kept by merging
                // the two other branches that meet there.
                if (!branch.FirstPoint.IsJunction)
                {
                    this.RemoveBranchConnectionPoint(branch.FirstPoint);
                }
                else
                {
                    this.RemoveBranchFromJunctionPoint(branch.FirstPoint, branch);
                }

                if (!branch.SecondPoint.IsJunction)
                {
                    this.RemoveBranchConnectionPoint(branch.SecondPoint);
                }
                else
                {
                    this.RemoveBranchFromJunctionPoint(branch.SecondPoint, branch);
                }

                // If the designator sat on one of this branch's ends, it is moved to a point that
                // the helper picks from what remains of the group, and that point is redrawn.
                if (branch.ConnectionPoints.Contains(group.DesignatorPoint))
                {
                    var newGroupDesignatorPoint =
                        GraphicConnectionHelper.FindNewConnectionPointForConnectionDesignator(group, branch);
                    this.AddPropertyChangeCommand(group, g => g.DesignatorPoint, newGroupDesignatorPoint);
                    this.AddInvalidateVisualCommand(newGroupDesignatorPoint);
                }

                // Module entries that stay reachable through other branches remain plugged, and
                // those reachable only through this branch are unplugged.
                this.ChangeConnectionGroupEntries(group, GraphicConnectionHelper.GetRemainEntries(branch));

                // Module entries that were pinned at the branch ends are redrawn. PinItem is read
                // before any queued change runs.
                this.AddEntryInvalidateVisualIfPinned(branch.FirstPoint);
                this.AddEntryInvalidateVisualIfPinned(branch.SecondPoint);

                return;
            }

            this.DeleteConnectionGraphic(group);
        }

        /// <summary>
        /// Полностью перестраивает графическое представление ветки связи
        /// </summary>
        /// <param name="branch"></param>
        /// <param name="startPoint"></param>
        /// <param name="endPoint"></param>
        /// <param name="newPath"></param>
        /// <param name="lineStyle"></param>
        public void RebuildConnectionVisualPath(ConnectionDocumentItem branch,
            ConnectionPointDocumentItem startPoint,
            ConnectionPointDocumentItem endPoint,
            CornerPointItem[] newPath,
            LineStyle lineStyle)
        {
            // Replaces every visual child of the branch with a new chain from startPoint through
            // one corner point per path item to endPoint. For example, two corners give two corner
            // points and three lines, and an empty path gives a single line from start to end. Old
            // lines first have their ends cleared.
            foreach (var item in branch.Children)
            {
                if (item is ConnectionDocumentItem)
                {
                    ConnectionDocumentItem connection = (ConnectionDocumentItem)item;
                    this.AddPropertyChangeCommand(connection, c => c.FirstPoint, null);
                    this.AddPropertyChangeCommand(connection, c => c.SecondPoint, null);
                }
            }

            // Snapshots the current children and detaches them all. They are also removed from the
            // page through the factory in RemoveAllChilds.
            this.RemoveAllChilds(branch);

            ConnectionPointDocumentItem previousPoint = startPoint;
            foreach (CornerPointItem cornerPoint in newPath)
            {
                // Corner points have no pin, are not selectable, use the Visual type and take the
                // branch's connection type.
                ConnectionPointDocumentItem cornerPointDocumentItem = this.CreateVisualConnectionPoint(
                    cornerPoint.Position,
                    cornerPoint.Direction,
                    null,
                    ConnectionDrawingItemTypes.Visual,
                    false,
                    branch.ConnectionType);
                // AddChild puts the corner into the branch, and the new line is also added as a
                // child of the branch.
                this.AddChild(cornerPointDocumentItem, branch);
                this.AddVisualConnectionLine(previousPoint, cornerPointDocumentItem, branch, lineStyle);
                previousPoint = cornerPointDocumentItem;
            }

            // The last line joins the final corner, or the start if the path is empty, to
            // endPoint.
            this.AddVisualConnectionLine(previousPoint, endPoint, branch, lineStyle);
        }

        /// <summary>
        /// Removes a branch and everything inside it. Visual lines get their ends cleared and are
        /// removed. Corner points are removed from the page and detached from the branch. Finally
        /// the branch is removed from the page and from its parent.
        /// </summary>
        public void RemoveBranchConnection(ConnectionDocumentItem branchConnection)
        {
            // отцепляются потомок СЕГО объекта, ибо даже после удаления всего объекта
            // остаются ссылки, которые не дают родителю быть удаленным
            this.AddPropertyChangeCommand(branchConnection, c => c.FirstPoint, null);
            this.AddPropertyChangeCommand(branchConnection, c => c.SecondPoint, null);

            // удаление линий связей
            foreach (ConnectionDocumentItem visualConnection in branchConnection.Children.OfType<ConnectionDocumentItem>())
            {
                this.RemoveVisualConnection(visualConnection);
            }

            // удаление точек связей
            foreach (ConnectionPointDocumentItem visualPoint in branchConnection.Children
                .OfType<ConnectionPointDocumentItem>())
            {
                // Detach is passed here, while lines and the branch itself are passed Remove.
                this.RemoveItem(visualPoint, ModifyAction.Detach);
            }

            this.RemoveItem(branchConnection, ModifyAction.Remove);
        }

        /// <summary>
        /// Удаляет ветку связи из связи
        /// </summary>
        /// <param name="junction"></param>
        /// <param name="branch"></param>
        public void RemoveBranchFromJunctionPoint(ConnectionPointDocumentItem junction, ConnectionDocumentItem branch)
        {
            // находим линии связей, в которых используется соединение
            var crossedBranches = junction.ConnectedBranches.Where(b => b != branch).ToArray();
            // The junction must connect at least two branches besides the one being deleted;
            // indexing throws otherwise. Only the first two are used. crossedBranch2 is merged
            // into crossedBranch1 and then removed.
            var crossedBranch1 = crossedBranches[0];
            var crossedBranch2 = crossedBranches[1];
            // The visual lines of the two remaining branches that touch the junction. Their
            // directions decide whether the junction survives as a corner.
            var crossedLine1 = GraphicConnectionHelper.GetVisualConnectionOfBranchToPoint(crossedBranch1, junction);
            var crossedLine2 = GraphicConnectionHelper.GetVisualConnectionOfBranchToPoint(crossedBranch2, junction);
            var pointsDirectionsIsEqual = GraphicConnectionHelper.IsSameDirection(crossedLine2, crossedLine1);

            // открепляем от ненужных ветвей
            this.AddPropertyChangeCommand(crossedBranch2, c => c.FirstPoint, null);
            this.AddPropertyChangeCommand(crossedBranch2, c => c.SecondPoint, null);

            // переназначаем гранич. точки ветви
            if (crossedBranch1.SecondPoint == junction)
            {
                this.AddPropertyChangeCommand(
                    crossedBranch1,
                    b => b.SecondPoint,
                    GraphicConnectionHelper.OtherPoint(crossedBranch2, junction));
            }
            else
            {
                this.AddPropertyChangeCommand(
                    crossedBranch1,
                    b => b.FirstPoint,
                    GraphicConnectionHelper.OtherPoint(crossedBranch2, junction));
            }

            // переназначаем дочерние элементы
            foreach (var visualConnection in crossedBranch2.Children)
            {
                // если направление линий совпадает, то точку и линии можно удалить - это не обходимо
                // поэтому пропускаем в них дочерние объекты
                if (pointsDirectionsIsEqual && visualConnection == crossedLine2)
                {
                    continue;
                }

                this.ChangeChild(visualConnection, crossedBranch2, crossedBranch1);
            }

            // меняем тип точки
            this.AddPropertyChangeCommand(junction, c => c.ConnectionItemType, ConnectionDrawingItemTypes.Visual);

            // удаляем перекрестные связи
            this.AddPropertyChangeCommand(junction, c => c.PinItem, null);
            this.AddPropertyChangeCommand(junction, c => c.Direction, Vectors.Empty);
            this.ChangeChild(junction, branch.ConnectionGroup, crossedBranch1);
            this.RemoveItem(crossedBranch2, ModifyAction.Remove);

            // If the lines meet at an angle, the junction stays as a corner, and only it is
            // redrawn.
            if (!pointsDirectionsIsEqual) // соединить линии обратно не требуется
            {
                this.AddInvalidateVisualCommand(junction);
                return;
            }

            // удаляем линию связи и объект точка разрыва, прикрепляем точку создержимое линии объекту
            // разрыва и объекту ответвления
            if (crossedLine1.SecondPoint == junction)
            {
                this.AddPropertyChangeCommand(
                    crossedLine1,
                    c => c.SecondPoint,
                    GraphicConnectionHelper.OtherPoint(crossedLine2, junction));
            }
            else
            {
                this.AddPropertyChangeCommand(
                    crossedLine1,
                    c => c.FirstPoint,
                    GraphicConnectionHelper.OtherPoint(crossedLine2, junction));
            }

            this.RemoveVisualConnection(crossedLine2);
            this.RemoveItem(junction, ModifyAction.Remove);
        }

        /// <summary>
        /// Удаление (со всеми его параметрами) объекта точки соединения
        /// </summary>
        /// <param name="connectionPoint">Точка соединения</param>
        private void RemoveBranchConnectionPoint(ConnectionPointDocumentItem connectionPoint)
        {
            // The point's children are detached and removed from the page before the point itself
            // is removed.
            this.RemoveAllChilds(connectionPoint);
            this.RemoveItem(connectionPoint, ModifyAction.Remove);
        }

        #endregion Ветви связей

        public void RemoveConnectionGroup(ConnectionGroupDrawingDocumentItem group)
        {
            // All children are detached in a single command, then the group is removed from the
            // page. The children themselves are not queued for removal from the page.
            this.AddCommand(new AddOrRemoveChildrenCommand(ModifyAction.Detach, group, group.Children.ToArray(), Placement.Default));
            this.AddCommand(new AddOrRemoveDocumentItemCommand(this.page, group, AddOrRemoveOperation.Remove));
        }

        /// <summary>
        /// Clears both ends, then removes the line from the page and from its parent.
        /// </summary>
        public void RemoveVisualConnection(ConnectionDocumentItem visualConnection)
        {
            // см. RemoveBranchConnection
            this.AddPropertyChangeCommand(visualConnection, c => c.FirstPoint, null);
            this.AddPropertyChangeCommand(visualConnection, c => c.SecondPoint, null);
            this.RemoveItem(visualConnection, ModifyAction.Remove);
        }

        private void ChangeConnectionPointPoision(ConnectionPointDocumentItem point, CornerPointItem[] path)
        {
            // The path is rebuilt from the branch's other end to this point, so path is expected
            // in that order. Only the branch that owns the point is redrawn.
            ConnectionDocumentItem branch = point.BranchItem;
            this.RebuildConnectionVisualPath(
                branch,
                GraphicConnectionHelper.OtherPoint(branch, point),
                point,
                path,
                branch.ConnectionGroup.LineStyle);
            this.AddInvalidateVisualCommand(branch);
        }

        /// <summary>
        /// Moves a connection point from one module entry to another in the logical model and in
        /// the group's plugged entries. Either argument can be null.
        /// </summary>
        private void ChangeConnectionPointEntry(
            ConnectionPointDocumentItem point,
            ModuleEntryDocumentItem disconnectedModuleEntry,
            ModuleEntryDocumentItem connectedModuleEntry)
        {
            // находим подключенные объекты
            ConnectionGroupDrawingDocumentItem group = point.ConnectionGroup;
            // The new entry set is the current one, minus the disconnected entry, plus the
            // connected entry, with nulls dropped. For example, {A, B} with B disconnected and C
            // connected gives {A, C}. With both arguments null, the set is unchanged.
            ModuleEntry[] entries = group.ModuleEntries.Where(
                c => c != disconnectedModuleEntry?.LogicalObject)
                .Union(new[] { connectedModuleEntry?.LogicalObject })
                .Where(c => c != null)
                .ToArray();
            // These plug and unplug commands are queued even when the early return at 970 follows.
            this.ChangeConnectionGroupEntries(group, entries);

            LogicalCommandBuilder editor = new LogicalCommandBuilder(this.propertyCommandService);

            // Отцепление и сцепление модулей
            if (CollectionHelper.IsNullOrEmpty(entries))
            {
                editor.RemoveConnection(group.LogicalConnection);
            }
            else
            {
                // The same entry on both sides, including both null, leaves the logical model
                // untouched.
                if (disconnectedModuleEntry == connectedModuleEntry)
                {
                    return;
                }

                // отцепляем объекты
                if (disconnectedModuleEntry != null)
                {
                    // For harness or cable connections the entry is always unmated. For other
                    // kinds it is unmated only if it is mated to something. In both cases it then
                    // leaves the connection.
                    if (ConnectionHelper.IsHarnessOrCable(group.LogicalConnection))
                    {
                        editor.UnmateEntry(disconnectedModuleEntry.LogicalObject);
                    }
                    else if (disconnectedModuleEntry.LogicalObject.MatedEntry != null)
                    {
                        editor.UnmateEntry(disconnectedModuleEntry.LogicalObject);
                    }
                    editor.SetModuleEntryConnection(disconnectedModuleEntry.LogicalObject, null);
                }

                // Крепим объекты. Если Entry уже прикреплен - ничего не меняем
                if (connectedModuleEntry != null)
                {
                    if (ConnectionHelper.IsHarnessOrCable(group.LogicalConnection))
                    {
                        // For harness or cable connections, the point's own connection entry is
                        // mated to the new module entry only when such an entry exists and is not
                        // already mated to it. Before that, the point's entry type is set to the
                        // opposite of the module entry's type.
                        if (point.LogicalObject != null
                            && point.LogicalObject.MatedEntry != connectedModuleEntry.LogicalObject)
                        {
                            EntryType pointEntryType = connectedModuleEntry.EntryType == EntryType.Plug
                                ? EntryType.Socket
                                : EntryType.Plug;
                            this.AddPropertyChangeCommand(point.LogicalObject, e => e.EntryType, pointEntryType);
                            editor.SetModuleEntryConnection(connectedModuleEntry.LogicalObject, group.LogicalConnection);
                            editor.MateEntries(
                                connectedModuleEntry.LogicalObject,
                                point.LogicalObject,
                                group.LogicalConnection,
                                this.document.LogicalDocument);
                        }
                    }
                    else if (entries.Length > 1)
                    {
                        // For other kinds, the first and last of the new entries are mated once
                        // there are two or more. With exactly two, that is the remaining entry and
                        // the new one.
                        editor.MateEntries(
                            entries.First(),
                            entries.Last(),
                            group.LogicalConnection,
                            this.document.LogicalDocument);
                    }
                    // The connected entry always ends up in the group's logical connection. In the
                    // harness or cable case, this assignment may already have been queued at 999.
                    editor.SetModuleEntryConnection(connectedModuleEntry.LogicalObject, group.LogicalConnection);
                }
            }

            // The editor has no sink, so its commands are appended only here. The early return at
            // 970 skips this line, but by then the editor holds nothing.
            this.commands.AddRange(editor.Commands);
        }

        #region DragModuleEntry

        /// <summary>
        /// Изменяет точку подключения к другому Entry
        /// </summary>
        /// <param name="point">Точка соединения</param>
        /// <param name="disconnectedModuleEntry"></param>
        /// <param name="connectedModuleEntry"></param>
        /// <param name="path"></param>
        public void DragPointToOtherEntry(
            ConnectionPointDocumentItem point,
            ModuleEntryDocumentItem disconnectedModuleEntry,
            ModuleEntryDocumentItem connectedModuleEntry,
            CornerPointItem[] path)
        {
            // The logical and plugging changes are queued before the path is rebuilt. Both read
            // the document as it is now.
            this.ChangeConnectionPointEntry(point, disconnectedModuleEntry, connectedModuleEntry);
            this.ChangeConnectionPointPoision(point, path);

            // Each side is redrawn if present, then the point, its linked property and its group.
            this.AddEntryInvalidateVisualIfNotNull(disconnectedModuleEntry);
            this.AddEntryInvalidateVisualIfNotNull(connectedModuleEntry);
            this.AddInvalidateVisualCommand(point);
            this.AddInvalidateVisualCommand(point, DrawingDocumentItemType.LinkedProperty);
            this.AddInvalidateVisualCommand(point.ConnectionGroup);
        }

        #endregion DragModuleEntry

        public void ChangeEntryType(ConnectionPointDocumentItem connectionPoint, EntryType entryType)
        {
            // The point gets the given type. A module entry it is pinned to gets the opposite
            // type: Plug gives Socket, anything else gives Plug.
            this.AddPropertyChangeCommand(connectionPoint, p => p.EntryType, entryType);
            this.AddInvalidateVisualCommand(connectionPoint);

            if (connectionPoint.PinItem is ModuleEntryDocumentItem)
            {
                ModuleEntryDocumentItem moduleEntry = (ModuleEntryDocumentItem)connectionPoint.PinItem;
                this.AddPropertyChangeCommand(
                    moduleEntry.LogicalObject,
                    p => p.EntryType,
                    entryType == EntryType.Plug ? EntryType.Socket : EntryType.Plug);
                this.AddInvalidateVisualCommand(moduleEntry);
            }
        }

        #endregion Удаление

        #region GraphicConnectionHelper

        /// <summary>
        /// Удаление части линии связи в зависимости от того какая часть линии связи выбрана 
        /// (если начало ветвления и есть другие ветви, то удаляется вся ветвь)
        /// </summary>
        /// <param name="item"></param>
        /// <param name="logicalEditor"></param>
        internal void DeleteConnectionPart(ConnectionDocumentItemBase item, LogicalCommandBuilder logicalEditor = null)
        {
            // A whole branch is deleted only when three conditions hold: the item starts a branch,
            // the group has more than one branch, and the group has module entries besides this
            // item's. In every other case the whole connection, logical and graphic, is deleted.
            // For example, a group with a single branch always loses the whole connection.
            int branchCount = GraphicConnectionHelper.GetBranches(item.ConnectionGroup).Count();
            if (GraphicConnectionHelper.IsStartOfConnectionBranch(item) && branchCount > 1 && GraphicConnectionHelper.HasModuleEntriesExceptThis(item))
            {
                this.DeleteBranch(item.BranchItem);
            }
            else
            {
                this.DeleteConnection(item.ConnectionGroup, logicalEditor);
            }
        }

        #endregion GraphicConnectionHelper

        #region АКТИВАЦИЯ / ДЕАКТИВАЦИЯ МОДУЛЕЙ

        private void AddPlugModuleEntryCommand(ConnectionGroupDrawingDocumentItem group, ModuleEntry entry)
        {
            // Wraps the group's plug and unplug methods in one undoable command for the entry. The
            // unplug variant below passes the same two delegates and differs only in the operation
            // flag.
            this.AddCommand(
                new AddOrRemoveCommand<ConnectionGroupDrawingDocumentItem, ModuleEntry>(
                    group,
                    entry,
                    AddOrRemoveOperation.Add,
                    (g, c) =>
                    {
                        g.PlugModuleEntry(c);
                    },
                    (g, c) =>
                    {
                        g.UnPlugModuleEntry(c);
                    },
                    nameof(ConnectionGroupDrawingDocumentItem.ModuleEntries)));
        }

        private void AddUnplugModuleEntryCommand(ConnectionGroupDrawingDocumentItem group, ModuleEntry entry)
        {
            this.AddCommand(
                new AddOrRemoveCommand<ConnectionGroupDrawingDocumentItem, ModuleEntry>(
                    group,
                    entry,
                    AddOrRemoveOperation.Remove,
                    (g, c) =>
                    {
                        g.PlugModuleEntry(c);
                    },
                    (g, c) =>
                    {
                        g.UnPlugModuleEntry(c);
                    },
                    nameof(ConnectionGroupDrawingDocumentItem.ModuleEntries)));
        }

        /// <summary>
        /// Overloads for drawing items pass on the item's logical entry.
        /// </summary>
        private void AddPlugModuleEntryCommand(ConnectionGroupDrawingDocumentItem group, ModuleEntryDocumentItem moduleEntry)
        {
            this.AddPlugModuleEntryCommand(group, moduleEntry.LogicalObject);
        }

        private void AddUnplugModuleEntryCommand(ConnectionGroupDrawingDocumentItem group, ModuleEntryDocumentItem moduleEntry)
        {
            this.AddUnplugModuleEntryCommand(group, moduleEntry.LogicalObject);
        }

        #endregion АКТИВАЦИЯ / ДЕАКТИВАЦИЯ МОДУЛЕЙ

        #region Entries

        #region Remove Entries

        /// <summary>
        /// Пометка модуля как удаленного
        /// </summary>
        /// <param name="moduleEntry">Модуль</param>
        /// <param name="removeEntryOwnedParts"></param>
        /// <param name="logicalEditor"></param>
        internal void RemoveModuleEntry(
            ModuleEntryDocumentItem moduleEntry,
            bool removeEntryOwnedParts,
            LogicalCommandBuilder logicalEditor = null)
        {
            // Without a given builder, the logical removal commands go straight into this list
            // through commands.Add. The graphics are removed after the logic.
            if (logicalEditor == null)
            {
                logicalEditor = new LogicalCommandBuilder(this.propertyCommandService, this.commands.Add);
            }

            logicalEditor.RemoveEntry(moduleEntry.LogicalObject, removeEntryOwnedParts);
            this.RemoveModuleEntryGraphic(moduleEntry);
        }

        /// <summary>
        /// Удаление модулей
        /// </summary>
        /// <param name="moduleEntries">Модули</param>
        /// <param name="removeEntryOwnedParts"></param>
        /// <param name="logicalEditor"></param>
        internal void RemoveModuleEntries(
            IEnumerable<ModuleEntryDocumentItem> moduleEntries,
            bool removeEntryOwnedParts,
            LogicalCommandBuilder logicalEditor = null)
        {
            if (logicalEditor == null)
            {
                // A single builder is shared by all entries. The graphic removal of each entry is
                // queued right after its own logical removal.
                logicalEditor = new LogicalCommandBuilder(this.propertyCommandService, this.commands.Add);
            }

            foreach (ModuleEntryDocumentItem moduleEntry in moduleEntries)
            {
                this.RemoveModuleEntry(moduleEntry, removeEntryOwnedParts, logicalEditor);
            }
        }

        #endregion Remove Entries

        #region Add Entries

        /// <summary>
        /// Создание и добавление модуля
        /// </summary>
        /// <param name="module">Объект, в который добавляется модуль по составу</param>
        public void AddModuleEntry(ModuleDocumentItem module)
        {
            // GetCreateEntryInModuleCommand hands back the new logical entry through the out
            // parameter before the returned command has run. The drawing item can therefore be
            // linked to it now.
            ModuleEntry logicalModuleEntry;
            ICommand createModuleEntryCommand =
                EntryContainerEditor.GetCreateEntryInModuleCommand(module.LogicalObject, out logicalModuleEntry);

            ModuleEntryDocumentItem moduleEntry =
                (ModuleEntryDocumentItem)this.defaultsService.CreateUserPrimitive(
                    DrawingDocumentItemType.ModuleEntry,
                    module.Document);
            moduleEntry.LogicalObject = logicalModuleEntry;

            // Queued in this order: add to the page, add to the module with automatic placement,
            // create the logical entry, create its linked property, apply the default style, and
            // finally redraw the module's entries.
            this.commands.Add(new AddOrRemoveDocumentItemCommand(this.page, moduleEntry, AddOrRemoveOperation.Add));
            this.commands.Add(
                new AddOrRemoveChildrenCommand(
                    ModifyAction.Add,
                    module,
                    moduleEntry,
                    Placement.AutoPosition));
            this.commands.Add(createModuleEntryCommand);
            this.commands.Add(this.propertyCreator.GetCreateLinkedPropertyCommand(this.page, moduleEntry));

            this.ApplyEntryStyle(moduleEntry);

            // Обновляем номера объектов модуля
            this.commands.Add(
                new InvalidateVisualCommand(this, module, DrawingDocumentItemType.ModuleEntry));
        }

        #endregion Add Entries

        #region Entry graphic modifications

        public void RemoveModuleEntryGraphic(ModuleEntryDocumentItem moduleEntry)
        {
            // если есть связанное соединение, то отцепляем его и перерисовываем его
            var point = GraphicConnectionHelper.GetConnectionPointConnected(moduleEntry);

            if (point != null)
            {
                this.AddPropertyChangeCommand(point, p => p.PinItem, null);
                this.AddUnplugModuleEntryCommand(point.ConnectionGroup, moduleEntry);
                this.commands.Add(
                    new InvalidateVisualCommand(
                        this,
                        point.ConnectionGroup,
                        DrawingDocumentItemType.ConnectionPoint));
            }

            // Queues the removal of the entry's children, and of their logical holders, before the
            // entry itself is removed from the page and from its parent host.
            this.RemoveChildrenRecursive(moduleEntry);
            this.commands.Add(new AddOrRemoveDocumentItemCommand(this.page, moduleEntry, AddOrRemoveOperation.Remove));

            ItemsHostDrawingDocumentItem drawingDocumentItemHost =
                moduleEntry.Parent as ItemsHostDrawingDocumentItem;
            if (drawingDocumentItemHost != null)
            {
                this.commands.Add(
                    new AddOrRemoveChildrenCommand(ModifyAction.Remove, drawingDocumentItemHost, moduleEntry));
            }
        }

        public void ChangeEntryType(ModuleEntryDocumentItem moduleEntry, EntryType entryType)
        {
            // The logical entry gets the given type. The connection point pinned to it gets the
            // opposite type: Plug gives Socket, anything else gives Plug.
            this.AddPropertyChangeCommand(moduleEntry.LogicalObject, p => p.EntryType, entryType);
            this.AddInvalidateVisualCommand(moduleEntry);

            var point = GraphicConnectionHelper.GetConnectionPointConnected(moduleEntry);
            if (point != null)
            {
                this.AddPropertyChangeCommand(
                    point,
                    p => p.EntryType,
                    entryType == EntryType.Plug ? EntryType.Socket : EntryType.Plug);
                this.AddInvalidateVisualCommand(point);
            }
        }

        public void AddEntryInvalidateVisualIfNotNull(ModuleEntryDocumentItem entry)
        {
            if (entry != null)
            {
                this.AddInvalidateVisualCommand(entry);
            }
        }

        /// <summary>
        /// Reads the pin as it is now, so it can be called after a pin change has been queued and
        /// still reach the previous entry.
        /// </summary>
        public void AddEntryInvalidateVisualIfPinned(ConnectionPointDocumentItem point)
        {
            if (point.PinItem is ModuleEntryDocumentItem)
            {
                this.AddInvalidateVisualCommand(point.PinItem);
            }
        }

        /// <summary>
        /// Объединение двух ентри. Временно функциональность реализована со всех точек зрения только для тех сущностей,
        /// которые расположены на одном модуле
        /// </summary>
        public void MergeEntries(
            ModuleDocumentItem module,
            BaseEntry toEntry,
            BaseEntry[] fromEntries)
        {
            // The builder's sink is this list, so logical removals and the pin move are appended
            // in the order they are requested.
            LogicalCommandBuilder logicalEditor =
                new LogicalCommandBuilder(this.propertyCommandService, this.commands.Add);

            // Временно собираем все пины
            Pin[] pinsToMove = fromEntries.SelectMany(e => EntryHelper.GetPins(e)).ToArray();

            // Удаляем все entries и их графическое представление, т.к. они пустые
            foreach (var entry in module.Children.OfType<ModuleEntryDocumentItem>()
                .Where(e => e.LogicalObject != toEntry && fromEntries.Contains(e.LogicalObject))
                .ToArray())
            {
                var point = GraphicConnectionHelper.GetConnectionPointConnected(entry);
                if (point != null)
                {
                    this.DeleteConnectionPart(point, logicalEditor);
                }
                // Passes false for removeEntryOwnedParts, whereas removal during recursive
                // deletion passes true.
                this.RemoveModuleEntry(entry, false, logicalEditor);
            }

            logicalEditor.AddPinsToEntry(pinsToMove, toEntry);

            // EntryHelper.GetPins(toEntry) is read before the move runs, so the moved pins are
            // counted once. The distinct components of all pins decide the designator.
            Pin[] allPins = pinsToMove.Concat(EntryHelper.GetPins(toEntry)).ToArray();
            Component[] parts = allPins.Select(pin => pin.Component).Distinct().ToArray();

            // Pins from several components give the list of their designators. A single component,
            // or none, goes through GetSplittedEntryName, which can append pin numbers.
            if (parts.Length > 1)
            {
                this.AddPropertyChangeCommand(toEntry, e => e.CalculatedDesignator, ComponentHelper.GetComponentsDesignators(parts));
            }
            else
            {
                this.AddPropertyChangeCommand(toEntry, e => e.CalculatedDesignator, GetSplittedEntryName(allPins, parts));
            }

            this.AddCommand(
                new InvalidateVisualCommand(this, module, DrawingDocumentItemType.ModuleEntry));
        }

        /// <summary>
        /// Split moduleEntry, all selected parts of the moduleEntry moves to new moduleEntry of the module
        /// If the entry is simple, then all selected pins will move to new moduleEntry
        /// </summary>
        public void SplitEntry(ModuleDocumentItem module, ModuleEntry entry, int[] ids, bool isComplexEntry)
        {
            // For a complex entry, ids select components, and all of their pins move. For a simple
            // entry, ids select pins directly. Unknown ids are ignored.
            Pin[] pinsToMove = isComplexEntry
                ? EntryHelper.GetParts(entry)
                    .Where(p => ids.Contains(p.Id))
                    .SelectMany(p => p.Pins)
                    .ToArray()
                : EntryHelper.GetPins(entry)
                    .Where(p => ids.Contains(p.Id))
                    .ToArray();

            ModuleEntry logicalModuleEntry;
            // The source entry is passed in when the new logical entry is created. The command
            // sequence then matches AddModuleEntry, except that no default style is applied and
            // the pin move is queued after it.
            ICommand createModuleEntryCommand =
                EntryContainerEditor.GetCreateEntryInModuleCommand(module.LogicalObject, out logicalModuleEntry, entry);

            ModuleEntryDocumentItem moduleEntry =
                (ModuleEntryDocumentItem)this.defaultsService.CreateUserPrimitive(
                    DrawingDocumentItemType.ModuleEntry,
                    module.Document);
            moduleEntry.LogicalObject = logicalModuleEntry;

            this.commands.Add(new AddOrRemoveDocumentItemCommand(this.page, moduleEntry, AddOrRemoveOperation.Add));
            this.commands.Add(
                new AddOrRemoveChildrenCommand(
                    ModifyAction.Add,
                    module,
                    moduleEntry,
                    Placement.AutoPosition));
            this.commands.Add(createModuleEntryCommand);
            this.commands.Add(this.propertyCreator.GetCreateLinkedPropertyCommand(this.page, moduleEntry));

            this.commands.Add(EntryEditor.GetMovePinsToAnotherEntryCommand(pinsToMove, logicalModuleEntry, this.propertyCommandService));

            // In the complex case, the new entry is named after the moved components and the old
            // entry after the rest.
            if (isComplexEntry)
            {
                var parts = EntryHelper.GetParts(entry).ToList();

                Component[] partsToMove = parts
                    .Where(part => ids.Contains(part.Id))
                    .ToArray();

                Component[] partsRemain = parts
                    .Where(part => !partsToMove.Contains(part))
                    .ToArray();

                this.AddPropertyChangeCommand(logicalModuleEntry, e => e.CalculatedDesignator, ComponentHelper.GetComponentsDesignators(partsToMove));
                this.AddPropertyChangeCommand(entry, e => e.CalculatedDesignator, ComponentHelper.GetComponentsDesignators(partsRemain));
            }
            else
            {
                // In the simple case, both entries are named from all components of the source
                // entry. Each name is narrowed to its own pins by GetSplittedEntryName. The
                // remaining pins are read before the move runs.
                Component[] parts = EntryHelper.GetParts(entry).ToArray();

                this.AddPropertyChangeCommand(logicalModuleEntry, e => e.CalculatedDesignator, GetSplittedEntryName(pinsToMove, parts));
                this.AddPropertyChangeCommand(entry, e => e.CalculatedDesignator, GetSplittedEntryName(
                    EntryHelper.GetPins(entry).Where(p => !pinsToMove.Contains(p)).ToArray(),
                    parts));
            }

            this.AddCommand(
                new InvalidateVisualCommand(this, module, DrawingDocumentItemType.ModuleEntry));
        }

        /// <summary>
        /// Queues the module entry defaults from the defaults service: fill colour, system flag,
        /// entry type and line style. Returns the builder so calls can be chained.
        /// </summary>
        public CommandBuilder ApplyEntryStyle(ModuleEntryDocumentItem moduleEntry)
        {
            DocumentDefault def = this.defaultsService.Defaults;
            this.AddPropertyChangeCommand(moduleEntry, e => e.FillStyle, new FillStyle { Color = def.ModuleEntry.FillStyle });
            this.AddPropertyChangeCommand(moduleEntry, e => e.IsSystem, def.ModuleEntry.IsSystem);
            this.AddPropertyChangeCommand(moduleEntry, e => e.EntryType, def.ModuleEntry.EntryType);
            this.AddPropertyChangeCommand(moduleEntry, e => e.LineStyle, def.ModuleEntry.LineStyle);
            return this;
        }

        /// <summary>
        /// The designator can live on any object that has a string property, chosen by expression.
        /// Afterwards the entry's linked property and every connection point connected to it are
        /// redrawn.
        /// </summary>
        public void ChangeModuleEntryDesignator<TSource>(ModuleEntryDocumentItem entry, TSource source, System.Linq.Expressions.Expression<Func<TSource, string>> expression, string value)
        {
            this.AddPropertyChangeCommand(source, expression, value);

            this.AddInvalidateVisualCommand(entry, DrawingDocumentItemType.LinkedProperty);

            foreach (ConnectionPointDocumentItem connection in GraphicConnectionHelper.GetConnectionPointsConnected(entry))
            {
                this.AddInvalidateVisualCommand(connection);
            }
        }

        private static string GetSplittedEntryName(Pin[] pins, IEnumerable<Component> parts)
        {
            // The test compares only counts. When the pins number as many as all pins of the
            // parts, the name is just the designators. Empty pins with parts of zero total pins
            // also match, and yield the designators of an empty set.
            if (pins.Length == parts.Sum(component => component.PinCount))
            {
                return ComponentHelper.GetComponentsDesignators(parts);
            }

            List<int> pinNumbers = new List<int>();
            List<string> pinNames = new List<string>();
            foreach (var pin in pins)
            {
                int number;
                // Pin numbers that parse as integers are collected for a range. All others are
                // kept as text in their original order.
                if (Int32.TryParse(pin.Number, out number))
                {
                    pinNumbers.Add(number);
                }
                else
                {
                    pinNames.Add(pin.Number);
                }
            }

            string result = ComponentHelper.GetComponentsDesignators(parts);
            if (pinNumbers.Count > 0)
            {
                // The numeric pins are sorted before being turned into a range string. For
                // example, pins 3, 1 and 2 are passed on as 1, 2, 3.
                string pinNames1 = CollectionHelper.GetStringRange(pinNumbers.OrderBy(i => i));
                result += " [" + pinNames1 + "]";
            }

            if (pinNames.Count > 0)
            {
                // Non-numeric pin names are appended after the range, separated by commas.
                result += " " + String.Join(", ", pinNames);
            }

            return result;
        }

        #endregion Entry graphic modifications

        #endregion Entries

        #region Modules

        public void RemoveModule(ModuleDocumentItem module)
        {
            // Logical removal is queued before graphic removal.
            this.RemoveModuleLogic(module);
            this.RemoveModuleGraphic(module);
        }

        /// <summary>
        /// Создание команды удаления лог.объекта
        /// </summary>
        /// <param name="module"></param>
        public void RemoveModuleLogic(ModuleDocumentItem module)
        {
            var logic = module.LogicalObject;
            // The remove command works on the module's own logical document and on its collection
            // named by the string argument.
            this.commands.Add(
                new AddOrRemoveLogicalObjectCommand<Module>(
                    logic.Document,
                    logic,
                    AddOrRemoveOperation.Remove,
                    "Modules"));
        }

        /// <summary>
        /// Создание команда удаления графического объекта
        /// </summary>
        /// <param name="module"></param>
        public void RemoveModuleGraphic(ModuleDocumentItem module)
        {
            // Отцепляем соединения от детей модуля
            foreach (var entry in module.Children)
            {
                // Only direct children are checked for an attached connection point, which is
                // unpinned and redrawn. The recursive removal below also takes each child module
                // entry through RemoveModuleEntry.
                var point = GraphicConnectionHelper.GetConnectionPointConnected(entry);
                if (point != null)
                {
                    this.AddPropertyChangeCommand(point, p => p.PinItem, null);
                    this.AddInvalidateVisualCommand(point);
                }
            }

            // The module leaves the page before its descendants are queued for removal.
            this.commands.Add(new AddOrRemoveDocumentItemCommand(this.page, module, AddOrRemoveOperation.Remove));

            // One builder with this list as sink serves the whole recursion, so logical removals
            // interleave with the graphic ones.
            LogicalCommandBuilder logicalEditor =
                new LogicalCommandBuilder(this.propertyCommandService, this.commands.Add);
            this.RemoveChildrenRecursive(module, logicalEditor);

            // If the module sits inside a host, it is also removed from that host's children.
            ItemsHostDrawingDocumentItem drawingDocumentItemHost = module.Parent as ItemsHostDrawingDocumentItem;
            if (drawingDocumentItemHost != null)
            {
                this.commands.Add(
                    new AddOrRemoveChildrenCommand(ModifyAction.Remove, drawingDocumentItemHost, module));
            }
        }

        #endregion Module

        #region Methods

        public void AddChild(DrawingDocumentItem item, ItemsHostDrawingDocumentItem parent)
        {
            // Parenting is queued before the page add. Callers such as AddConnectionBranch queue
            // their own page add first.
            this.commands.Add(
                new AddOrRemoveChildrenCommand(ModifyAction.Add, parent, item, Placement.Default));
            this.commands.Add(new AddOrRemoveDocumentItemCommand(this.page, item, AddOrRemoveOperation.Add));
        }

        public void AddCommand(ICommand command)
        {
            this.commands.Add(command);
        }

        public void AddCommands(IEnumerable<ICommand> commands)
        {
            this.commands.AddRange(commands);
        }

        public void AddInvalidateVisualCommand(DrawingDocumentItem item)
        {
            this.commands.Add(new InvalidateVisualCommand(this, item));
        }

        public void AddInvalidateVisualCommand(DrawingDocumentItem item, InvalidateType invalidateType)
        {
            this.commands.Add(new InvalidateVisualCommand(this, item, invalidateType));
        }

        public void AddInvalidateVisualCommand(ItemsHostDrawingDocumentItem item, DrawingDocumentItemType? itemType)
        {
            this.commands.Add(new InvalidateVisualCommand(this, item, itemType));
        }

        public void AddPropertyChangeCommand<TObjectType, TPropertyType>(
            TObjectType obj,
            System.Linq.Expressions.Expression<Func<TObjectType, TPropertyType>> projection,
            TPropertyType newValue)
        {
            // The service may return null, and then nothing is queued. One call does not always
            // produce one command.
            var command = this.propertyCommandService.GetCommand(
                obj,
                newValue,
                projection);
            if (command != null)
            {
                this.AddCommand(command);
            }
        }

        public void Clear()
        {
            this.commands.Clear();
        }

        /// <summary>
        /// Runs the optional callback to fill the list, then executes every queued command in
        /// order. Commands queued before the call run as well. With implicitTransaction, a failure
        /// rolls the transaction back and the exception is rethrown. The list is emptied on success
        /// and on failure, so failed commands are not run again.
        /// </summary>
        public void ExecuteContext(Action<CommandBuilder> commandCreateActions = null, bool implicitTransaction = false)
        {
            if (implicitTransaction)
            {
                this.CommandContext.BeginTransaction();
            }
            try
            {
                commandCreateActions?.Invoke(this);

                this.CommandContext.Execute(this.commands);
                if (implicitTransaction)
                {
                    this.CommandContext.CommitTransaction();
                }
            }
            catch
            {
                if (implicitTransaction)
                {
                    this.CommandContext.RollbackTransaction();
                }

                throw;
            }
            finally
            {
                this.Clear();
            }
        }

        public void HideLinkedPropertyCommand(LinkedPropertyDocumentItem linkedProperty)
        {
            // The parent is used if it provides relative positions itself. Otherwise its
            // relative-position behaviour is used. With neither, the position is not reset.
            var parent = linkedProperty.Parent as IRelativePositionProvider<LinkedPropertyDocumentItem, LinkedItemRelativePosition>
                         ?? linkedProperty.Parent?.GetBehaviour<RelativePositionBehavior<LinkedPropertyDocumentItem, LinkedItemRelativePosition>>();
            if (parent != null)
            {
                this.commands.Add(new ResetRelativePositionCommand(linkedProperty, parent));
            }

            // Hiding is a property change to IsVisible false. As with AddPropertyChangeCommand, a
            // null command is skipped.
            var command = this.propertyCommandService.GetCommand(linkedProperty, false, item => item.IsVisible);
            if (command != null)
            {
                this.commands.Add(command);
            }
        }

        public void RemoveAllChilds(ItemsHostDrawingDocumentItem parent)
        {
            // The children are copied so later changes to the collection do not affect the
            // command. Detached children are also removed from the page through the factory.
            DrawingDocumentItem[] childs = parent.Children.ToArray();
            this.commands.Add(
                new AddOrRemoveChildrenCommand(
                    ModifyAction.Detach,
                    parent,
                    childs,
                    itemList => new AddOrRemoveDocumentItemsCommand(this.page, itemList, AddOrRemoveOperation.Remove),
                    Placement.Default));
        }

        public void RemoveItem(DrawingDocumentItem item, ModifyAction action)
        {
            // удаляем
            this.commands.Add(
                new AddOrRemoveDocumentItemCommand(this.page, item, AddOrRemoveOperation.Remove));

            ItemsHostDrawingDocumentItem drawingDocumentItemHost = item.Parent as ItemsHostDrawingDocumentItem;
            if (drawingDocumentItemHost != null)
            {
                this.commands.Add(
                    new AddOrRemoveChildrenCommand(action, drawingDocumentItemHost, item));
            }
        }

        public void CreateLinkedProperty(ItemsHostDrawingDocumentItem host)
        {
            this.propertyCreator.Create(this.page, host);
        }

        private void ChangeChild(
            DrawingDocumentItem item,
            ItemsHostDrawingDocumentItem originalHost,
            ItemsHostDrawingDocumentItem newHost)
        {
            // Reparenting is two queued commands: remove from the old host, then add to the new
            // one.
            this.AddCommands(
                new[]
                {
                    new AddOrRemoveChildrenCommand(ModifyAction.Remove, originalHost, item),
                    new AddOrRemoveChildrenCommand(ModifyAction.Add, newHost, item)
                });
        }

        private void RemoveChildrenRecursive(
            ItemsHostDrawingDocumentItem parent,
            LogicalCommandBuilder logicalEditor = null)
        {
            // One command removes all direct children from the parent. Then each child is handled:
            // module entries get their logical removal, every child is removed from the page, and
            // hosts are descended into. Children are read before anything runs, so the loop still
            // sees them all.
            this.commands.Add(
                new AddOrRemoveChildrenCommand(
                    ModifyAction.Remove,
                    parent,
                    parent.Children.ToArray(),
                    Placement.Default));

            foreach (var child in parent.Children)
            {
                this.RemoveLogicalHolderChild(child, logicalEditor);
                this.commands.AddRange(
                    new[] { new AddOrRemoveDocumentItemCommand(this.page, child, AddOrRemoveOperation.Remove) });
                ItemsHostDrawingDocumentItem host = child as ItemsHostDrawingDocumentItem;
                if (host != null)
                {
                    this.RemoveChildrenRecursive(host, logicalEditor);
                }
            }
        }

        private void RemoveLogicalHolderChild(
            DrawingDocumentItem child,
            LogicalCommandBuilder logicalEditor)
        {
            // Only module entries hold logical objects that need removal here. They are removed
            // together with their owned parts (true). Other items are only removed graphically.
            if (child is ModuleEntryDocumentItem)
            {
                ModuleEntryDocumentItem moduleEntry = (ModuleEntryDocumentItem)child;
                this.RemoveModuleEntry(moduleEntry, true, logicalEditor);
            }
        }

        public MultiCommand ToMultiCommand()
        {
            // Unlike ExecuteContext, this neither runs nor clears the list.
            return new MultiCommand(this.commands);
        }

        #endregion Methods
    }
}

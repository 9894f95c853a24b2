/*
 * Turns an object's runtime type and id into the Command that deletes, connects, disconnects,
 * moves or aligns it. A single instance fills lookup tables of factory lambdas once, in its
 * private constructor. Each lookup starts at the given type and climbs its base-type chain until
 * it finds a registered type, so an entry for a base class serves every subclass that has no
 * closer entry. Connect entries are keyed by an ordered pair of types and are also tried with the
 * pair and the ids swapped. Lookups return null when no entry is reachable, while add and
 * blanket-disconnect commands are built directly.
 */
using System;
using System.Collections.Generic;

using Melnotro.Sch.Core.Commands;
using Melnotro.Sch.Core.Commands.Connectivity;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Editor
{
    public class CommandsFactory
    {
        /// <summary>
        /// Created once, on first use of the class; the constructor takes no arguments, so every
        /// caller sees the same tables.
        /// </summary>
        public static CommandsFactory Instance { get; } = new CommandsFactory();

        /// <summary>
        /// Keyed by the type the entry applies to; the lambda receives only the object's id.
        /// </summary>
        private readonly Dictionary<Type, Func<Layer2Id, Command>> deleteCommands = new Dictionary<Type, Func<Layer2Id, Command>>();

        private readonly Dictionary<Type, Func<Layer2Id, Command>> disconnectCommands = new Dictionary<Type, Func<Layer2Id, Command>>();

        /// <summary>
        /// The key is the ordered pair (first type, second type), and the lambda receives the two
        /// ids in that same order.
        /// </summary>
        private readonly Dictionary<Tuple<Type, Type>, Func<Layer2Id, Layer2Id, Command>> connectionCommands = new Dictionary<Tuple<Type, Type>, Func<Layer2Id, Layer2Id, Command>>();

        private readonly Dictionary<Type, Func<Layer2Id, int, int, Command>> moveCommands = new Dictionary<Type, Func<Layer2Id, int, int, Command>>();

        /// <summary>
        /// The int is the grid size handed to the align command.
        /// </summary>
        private readonly Dictionary<Type, Func<Layer2Id, int, Command>> alignCommands = new Dictionary<Type, Func<Layer2Id, int, Command>>();

        private CommandsFactory()
        {
            // Dictionary.Add throws on a duplicate key, so each type can be registered only once
            // per table; a duplicate would make the constructor, and so Instance, fail.
            deleteCommands.Add(typeof(Blanket), id => new DeleteBlanket(id));
            deleteCommands.Add(typeof(Bus), id => new DeleteBus(id));
            deleteCommands.Add(typeof(BusEntry), id => new DeleteBusEntry(id));
            deleteCommands.Add(typeof(PartBase), id => new DeletePartBase(id));
            deleteCommands.Add(typeof(Connection), id => new DeleteConnection(id));
            deleteCommands.Add(typeof(DirectiveObject), id => new DeleteDirectiveObject(id));
            deleteCommands.Add(typeof(HarnessEntry), id => new DeleteHarnessEntry(id));
            deleteCommands.Add(typeof(NetLabel), id => new DeleteNetLabel(id));
            deleteCommands.Add(typeof(SchematicObject), id => new DeleteObject(id));
            deleteCommands.Add(typeof(SheetEntry), id => new DeleteSheetEntry(id));
            deleteCommands.Add(typeof(SheetSymbol), id => new DeleteSheetSymbol(id));

            // These types get an UnsupportedCommand rather than null: having an entry stops the
            // base-type walk at that type, so a subclass of PinBase, for example, gets this
            // command instead of whatever an ancestor of PinBase might map to.
            deleteCommands.Add(typeof(ConnectionLink), id => new UnsupportedCommand("delete", typeof(ConnectionLink)));
            deleteCommands.Add(typeof(Junction), id => new UnsupportedCommand("delete", typeof(Junction)));
            deleteCommands.Add(typeof(PinBase), id => new UnsupportedCommand("delete", typeof(PinBase)));
            deleteCommands.Add(typeof(PinDefinition), id => new UnsupportedCommand("delete", typeof(PinDefinition)));
            deleteCommands.Add(typeof(PartDefinition), id => new UnsupportedCommand("delete", typeof(PartDefinition)));
            deleteCommands.Add(typeof(Parameter), id => new UnsupportedCommand("delete", typeof(Parameter)));
            deleteCommands.Add(typeof(Section), id => new UnsupportedCommand("delete", typeof(Section)));
            deleteCommands.Add(typeof(Segment), id => new UnsupportedCommand("delete", typeof(Segment)));

            // Each pair is stored in one order only, and GetConnectCommand also tries the reverse
            // order, so a (Connection, NetLabel) request can reach the NetLabel-Connection entry
            // with its ids swapped when no pair matches in the given order.
            connectionCommands.Add(Key(typeof(Blanket), typeof(Connection)),
                (connection1Id, connection2Id) => new BlanketConnectionConnect(connection1Id, connection2Id));
            connectionCommands.Add(Key(typeof(Blanket), typeof(DirectiveObject)),
                (connection1Id, connection2Id) => new BlanketDirectiveObjectConnect(connection1Id, connection2Id));
            connectionCommands.Add(Key(typeof(Blanket), typeof(SheetSymbol)),
                (connection1Id, connection2Id) => new BlanketSheetSymbolConnect(connection1Id, connection2Id));
            connectionCommands.Add(Key(typeof(BusEntryEndpoint), typeof(Bus)),
                (connection1Id, connection2Id) => new BusEntryEndpointBusConnect(connection1Id, connection2Id));
            connectionCommands.Add(Key(typeof(DirectiveObject), typeof(Connection)),
                (connection1Id, connection2Id) => new DirectiveObjectConnectionConnect(connection1Id, connection2Id));
            connectionCommands.Add(Key(typeof(NetLabel), typeof(Connection)),
                (connection1Id, connection2Id) => new NetLabelConnectionConnect(connection1Id, connection2Id));
            connectionCommands.Add(Key(typeof(PinBase), typeof(Connection)),
                (connection1Id, connection2Id) => new PinConnectionConnect(connection1Id, connection2Id));
            connectionCommands.Add(Key(typeof(PinBase), typeof(PinBase)),
                (connection1Id, connection2Id) => new PinPinConnect(connection1Id, connection2Id));

            disconnectCommands.Add(typeof(Blanket), id => new BlanketDisconnect(id));
            disconnectCommands.Add(typeof(Bus), id => new BusDisconnect(id));
            disconnectCommands.Add(typeof(BusEntryEndpoint), id => new BusEntryEndpointDisconnect(id));
            disconnectCommands.Add(typeof(Connection), id => new ConnectionDisconnect(id));
            disconnectCommands.Add(typeof(DirectiveObject), id => new DirectiveObjectDisconnect(id));
            disconnectCommands.Add(typeof(NetLabel), id => new NetLabelDisconnect(id));
            disconnectCommands.Add(typeof(PartBase), id => new PartBaseDisconnect(id));
            disconnectCommands.Add(typeof(PinBase), id => new PinBaseDisconnect(id));
            disconnectCommands.Add(typeof(SheetSymbol), id => new SheetSymbolDisconnect(id));

            disconnectCommands.Add(typeof(PinDefinition), id => new UnsupportedCommand("disconnect", typeof(PinDefinition)));
            disconnectCommands.Add(typeof(HiddenPin), id => new UnsupportedCommand("disconnect", typeof(HiddenPin)));
            disconnectCommands.Add(typeof(CompileMask), id => new UnsupportedCommand("disconnect", typeof(CompileMask)));
            disconnectCommands.Add(typeof(PartDefinition), id => new UnsupportedCommand("disconnect", typeof(PartDefinition)));

            // Which of these two applies depends on whether BasicEntry or CoreObject is met first
            // when walking up from the given type; a type whose chain holds neither gets null.
            moveCommands.Add(typeof(CoreObject), (id, dx, dy) => new MoveObject(id, dx, dy));
            moveCommands.Add(typeof(BasicEntry), (id, dx, dy) => new MoveBasicEntry(id, dx, dy));

            // Only types with SchematicObject in their chain can be aligned; any other type makes
            // GetAlignCommand return null.
            alignCommands.Add(typeof(SchematicObject), (id, grid) => new AlignToGridSchematicObject(id, grid));
        }

        /// <summary>
        /// Tuple compares its items by value, so a freshly built key matches the stored key for the
        /// same two types.
        /// </summary>
        private Tuple<Type, Type> Key(Type type1, Type type2)
        {
            return new Tuple<Type, Type>(type1, type2);
        }

        /// <summary>
        /// Recursive walk up BaseType: a class whose nearest registered ancestor is SchematicObject
        /// gets that ancestor's lambda. The walk ends after object, whose BaseType is null, and
        /// then yields null.
        /// </summary>
        private T GetCommand<T>(Type type, Dictionary<Type, T> commands) where T : class
        {
            if (commands.TryGetValue(type, out var command))
            {
                return command;
            }
            if (type.BaseType != null)
            {
                return GetCommand<T>(type.BaseType, commands);
            }
            return null;
        }

        /// <summary>
        /// Depth-first search over pairs of ancestors. On an exact miss it first generalizes type1
        /// all the way up, trying the second type and its bases at each step, and only if that
        /// fails keeps type1 and generalizes type2. So an entry matching a base of the first type
        /// wins over one matching a base of the second.
        /// </summary>
        private Func<Layer2Id, Layer2Id, Command> GetCommand(Type type1, Type type2)
        {
            Func<Layer2Id, Layer2Id, Command> createCommand;
            // A failed TryGetValue sets createCommand to null, so it stays null when neither type
            // has a base type left to try.
            if (connectionCommands.TryGetValue(Key(type1, type2), out createCommand) == false)
            {
                if (type1.BaseType != null)
                {
                    createCommand = GetCommand(type1.BaseType, type2);
                }
                if (createCommand == null && type2.BaseType != null)
                {
                    createCommand = GetCommand(type1, type2.BaseType);
                }

            }
            return createCommand;
        }

        public Command GetDeleteCommand(Type objectType, Layer2Id objectId)
        {
            // The null-conditional call yields null rather than throwing when no type in the chain
            // is registered.
            return GetCommand(objectType, deleteCommands)?.Invoke(objectId);
        }

        public Command GetDeleteCommand<T>(Layer2Id objectId) where T : CoreObject
        {
            // The constraint limits T to CoreObject types; the Type overload accepts any type and
            // relies on the lookup returning null.
            return GetDeleteCommand(typeof(T), objectId);
        }

        public Command GetConnectCommand(Type object1Type, Layer2Id object1Id, Type object2Type, Layer2Id object2Id)
        {
            var createCommand = GetCommand(object1Type, object2Type);
            if (createCommand != null)
            {
                return createCommand(object1Id, object2Id);
            }
            // check if the command is the same but with swapped id's
            createCommand = GetCommand(object2Type, object1Type);
            if (createCommand != null)
            {
                // The ids are swapped too, so each one still fits the parameter order of the
                // stored entry: a (Connection, PinBase) request that matches only in reverse
                // becomes PinConnectionConnect(pinId, connectionId).
                return createCommand(object2Id, object1Id);
            }
            // Null means no pair made of the two types or their ancestors is registered in either
            // order.
            return null;
        }

        public Command GetConnectCommand<T1, T2>(Layer2Id object1Id, Layer2Id object2Id)
            where T1 : CoreObject where T2 : CoreObject
        {
            return GetConnectCommand(typeof(T1), object1Id, typeof(T2), object2Id);
        }

        public Command GetAddCommand<T>(T obj) where T : SchematicObject
        {
            // Built directly for any SchematicObject without a table lookup, so this method never
            // returns null.
            return new AddObject(obj);
        }

        public Command GetDisconnectCommand<T>(Layer2Id objectId) where T : CoreObject
        {
            return GetDisconnectCommand(typeof(T), objectId);
        }

        public Command GetDisconnectCommand(Type objectType, Layer2Id objectId)
        {
            return GetCommand(objectType, disconnectCommands)?.Invoke(objectId);
        }

        public Command GetBlanketDisconnectCommand(Layer2Id blanketId, Layer2Id directiveObjectId, Layer2Id connectionId, Layer2Id sheetSymbolId)
        {
            // Bypasses the disconnect table, whose Blanket entry passes only the blanket id, so
            // that all four related ids reach BlanketDisconnect.
            return new BlanketDisconnect(blanketId, directiveObjectId, connectionId, sheetSymbolId);
        }

        public Command GetMoveCommand(Type objectType, Layer2Id objectId, int dx, int dy)
        {
            return GetCommand(objectType, moveCommands)?.Invoke(objectId, dx, dy);
        }

        public Command GetMoveCommand<T>(Layer2Id objectId, int dx, int dy) where T : CoreObject
        {
            return GetMoveCommand(typeof(T), objectId, dx, dy);
        }

        public Command GetAlignCommand(Type objectType, Layer2Id objectId, int gridSize)
        {
            return GetCommand(objectType, alignCommands)?.Invoke(objectId, gridSize);
        }

        public Command GetAlignCommand<T>(Layer2Id objectId, int gridSize) where T : CoreObject
        {
            return GetAlignCommand(typeof(T), objectId, gridSize);
        }
    }
}

/*
 * Command manager that reroutes connections after edits. It keeps the fully connected connection
 * ids handed to ProcessFullyConnected. On UpdateSchData it registers them, together with the
 * edited object ids, with a new Router, routes, and then runs the base update. StoreChanges and
 * RevertChanges empty that set. The public CreateRouteConnection overloads work out allowed start
 * and end directions from pins found at the endpoints, or from the previous point, and return the
 * point path a Router computes.
 */
using System.Linq;
using Melnotro.Sch.Core.Commands.Connectivity;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.EngineObjectsUtils;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Router;
using Melnotro.Sch.DataModel.Data.Project;
using Melnotro.Sch.DataModel.EngineObjects.Model;
using Melnotro.Sch.DataModel.EngineObjects.Model.Wires;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects.Enums;
using Melnotro.Sch.DataModel.Objects.GraphicalObjects;

namespace Melnotro.Sch.Core.Editor
{
    public class CommandManagerWithRouting : SchCommandManager
    {
        /// <summary>
        /// Replaced by reference in ProcessFullyConnected, so the Clear calls below empty the very
        /// set object that was passed in.
        /// </summary>
        private System.Collections.Generic.HashSet<Layer2Id> fullyConnectedConnections = new System.Collections.Generic.HashSet<Layer2Id>();

        public CommandManagerWithRouting(SchematicBuilder schematicBuilder, SchDataModelUpdater dataModelUpdater, bool modifyConnectivityState = false) : base(schematicBuilder, dataModelUpdater, modifyConnectivityState)
        {
        }
        
        private System.Collections.Generic.List<Design.Point> CreateRouteConnection(Design.Point start, Router.Orientations srcOrientations, Design.Point end, Router.Orientations dstOrientations, Rt_Schematic.TObjectId connectionType)
        {
            Logger.Info($"Command Create Connection ({start.X}, {start.Y}) {srcOrientations} -> ({end.X}, {end.Y}) {dstOrientations}, {connectionType}");
            var commandChain = new Router.Router(GetSchematicData(), ChangeHandler);
            return commandChain.CreateRoute(start, srcOrientations, end, dstOrientations, connectionType);
        }
        
        public System.Collections.Generic.List<Design.Point> CreateRouteConnection(rt_basic.TLocation start, rt_basic.TLocation end, Rt_Schematic.TObjectId connectionType, rt_basic.TLocation prevPoint)
        {
            // 15 sets the four low orientation bits, and the bits GetOrientation returns for start
            // toward prevPoint are cleared, so that direction is excluded at the start.
            var srcOrientations = (Router.Orientations)(15 & ~(int)RouterUtils.GetOrientation(start.ToPoint(), prevPoint.ToPoint()));

            var pin = this.FindObject<PinBase>(end.ToPoint());
            // With a pin at the end, the route must arrive opposite to the pin's orientation; with
            // no pin, all four bits stay set.
            var dstOrientations = (Router.Orientations)((int?)pin?.Orientation.Opposite().Convert() ?? 15);
            return CreateRouteConnection(start.ToPoint(), srcOrientations, end.ToPoint(), dstOrientations, connectionType);
        }

        public System.Collections.Generic.List<Design.Point> CreateRouteConnection(rt_basic.TLocation start, rt_basic.TLocation end, Rt_Schematic.TObjectId connectionType)
        {
            var srcPin = this.FindObject<PinBase>(start.ToPoint());
            // The source uses the pin's own orientation, unlike the destination, which uses the
            // opposite.
            var srcOrientations = (Router.Orientations)((int?)srcPin?.Orientation.Convert() ?? 15);

            var dstPin = this.FindObject<PinBase>(end.ToPoint());
            var dstOrientations = (Router.Orientations)((int?)dstPin?.Orientation.Opposite().Convert() ?? 15);

            return CreateRouteConnection(start.ToPoint(), srcOrientations, end.ToPoint(), dstOrientations, connectionType);
        }
        
        protected override void ProcessFullyConnected(System.Func<Layer2Id, Command> commandFunc, System.Collections.Generic.HashSet<Layer2Id> fullyConnectedConnections, EditorActionType actionType)
        {
            this.fullyConnectedConnections = fullyConnectedConnections;
            base.ProcessFullyConnected(commandFunc, fullyConnectedConnections, actionType);
        }

        public override void UpdateSchData()
        {
            // Without recorded changes, both routing and the base update are skipped.
            if (!ChangeHandler.GetChanges().Any()) return;
            
            var routerCommand = new Router.Router(GetSchematicData(), ChangeHandler);
            foreach (var id in GetObjectIds())
            {
                routerCommand.RegisterTransformedObject(id);
            }
            // Connections left fully connected by the edit are rerouted along with the moved
            // objects.
            foreach (var id in fullyConnectedConnections)
            {
                routerCommand.RegisterTransformedObject(id);
            }
            routerCommand.Route();

            // Routing runs before the base update, so the base sees the rerouted result.
            base.UpdateSchData();
        }

        public override void StoreChanges()
        {
            base.StoreChanges();
            // Cleared after the base call, so the next transaction starts with no remembered
            // connections.
            fullyConnectedConnections.Clear();
        }

        public override void RevertChanges()
        {
            base.RevertChanges();
            fullyConnectedConnections.Clear();
        }
    }
}

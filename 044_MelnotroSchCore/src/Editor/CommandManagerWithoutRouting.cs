/*
 * Command manager with no rerouting. Each pin to disconnect is handled by a
 * PinBaseDisconnectAndOptimize command run on the change handler, and fully connected connections
 * go to the base handling except during rotation.
 */
using Melnotro.Sch.Core.Commands.Connectivity;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;

namespace Melnotro.Sch.Core.Editor
{
    public class CommandManagerWithoutRouting : SchCommandManager
    {
        public CommandManagerWithoutRouting(SchematicBuilder schematicBuilder, SchDataModelUpdater dataModelUpdater, bool modifyConnectivityState = false) : base(schematicBuilder, dataModelUpdater, modifyConnectivityState)
        {
        }

        protected override void DisconnectPins(System.Collections.Generic.HashSet<Layer2Id> pinsToDisconnect, EditorActionType actionType)
        {
            foreach (var pin in pinsToDisconnect)
            {
                var pinBaseDisconnectAndOptimize = new PinBaseDisconnectAndOptimize(pin);
                pinBaseDisconnectAndOptimize.Execute(ChangeHandler);
            }
        }

        protected override void ProcessFullyConnected(System.Func<Layer2Id, Command> commandFunc, System.Collections.Generic.HashSet<Layer2Id> fullyConnectedConnections, EditorActionType actionType)
        {
            // On Rotate the fully connected connections are left untouched, with no command run
            // for them.
            if (actionType != EditorActionType.Rotate)
            {
                base.ProcessFullyConnected(commandFunc, fullyConnectedConnections, actionType);
            }
        }
    }
}

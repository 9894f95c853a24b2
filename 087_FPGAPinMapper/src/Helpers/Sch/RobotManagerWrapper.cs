/*
 * Holds the schematic server's robot manager for the length of a using block and forwards messages
 * to it, releasing the COM reference on Dispose.
 */
using System;
using Melnotro.Edp.Classes.Utils;
using Rt_Schematic;

namespace FPGA.PinMapper.Helpers.Sch
{
    internal class RobotManagerWrapper : IDisposable
    {
        private ISch_RobotManager robotManager;

        internal RobotManagerWrapper()
        {
            var server = SchHelper.GetServer();
            // With no schematic server the manager stays null and every send does nothing.
            robotManager = server == null ? null : server.GetState_RobotManager();
        }

        public void Dispose()
        {
            // Clearing the field after release makes a second Dispose do nothing.
            if (robotManager != null)
            {
                ComObjectReleaser.ReleaseComObject(robotManager);
                robotManager = null;
            }
        }

        internal bool SendMessage(ISch_BasicContainer source, ISch_BasicContainer destination,
                                  ushort messageId, ISch_BasicContainer messageData)
        {
            // Returns false when there is no robot manager, so callers can tell the message was
            // not sent.
            if (robotManager == null)
                return false;

            robotManager.SendMessage(source, destination, messageId, messageData);
            return true;
        }

        internal void BroadcastMessage(ISch_BasicContainer source, ushort messageId, ISch_BasicContainer messageData)
        {
            // A broadcast is a send with a null destination.
            SendMessage(source, null, messageId, messageData);
        }
    }
}

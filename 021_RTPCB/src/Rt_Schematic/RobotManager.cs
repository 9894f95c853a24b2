using System.Runtime.InteropServices;

// Host types of Rt_Schematic that the parts refer to; members are those the code calls.
namespace Rt_Schematic
{
    /// <summary>
    /// Sends the schematic engine's robot messages (modify brackets, registrations) to the objects
    /// and panels that follow a change; a null destination broadcasts.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISch_RobotManager
    {
        void SendMessage(ISch_BasicContainer argSource, ISch_BasicContainer argDestination, ushort argMessageId, ISch_BasicContainer argMessageData);
    }

    /// <summary>
    /// Robot message ids: a change of an object is bracketed by BEGIN_MODIFY and END_MODIFY.
    /// </summary>
    public static class ROBOT_MESSAGE
    {
        public const ushort ROBOT_ENGINE_BEGIN_MODIFY = 2;
        public const ushort ROBOT_ENGINE_END_MODIFY = 3;
    }
}

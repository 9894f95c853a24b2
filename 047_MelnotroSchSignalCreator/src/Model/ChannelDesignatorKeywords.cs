/*
 * Immutable bundle of room details plus component prefix, index and component strings, all fixed
 * by the constructor.
 */
namespace Melnotro.Sch.SignalCreator.Model
{
    public readonly struct ChannelDesignatorKeywords
    {
        public RoomDetails RoomDetails { get; }
        public string ComponentPrefix { get; }
        public string ComponentIndex { get; }
        public string Component { get; }

        public ChannelDesignatorKeywords(RoomDetails roomDetails, string componentPrefix, string componentIndex, string component)
        {
            RoomDetails = roomDetails;
            ComponentPrefix = componentPrefix;
            ComponentIndex = componentIndex;
            Component = component;
        }
    }
}

namespace Melnotro.Sch.SignalCreator.Model
{
    /// <summary>
    /// Represents all room-related designations which are created by completely different OpenSrc API requests and serve as sources for room-related parameters of
    /// a schematic part. For additional info see the comments in the constructor and particular properties.
    /// </summary>
    public struct RoomDetails
    {
        /// <summary>
        /// Gets the room's name. Example: the double-channel 'RoomXName'.  (Sample of dereferenced value: <c>"Room8"</c>. In general case the value consists of the prefix and index.)
        /// </summary>
        public string RoomName { get; }

        /// <summary>
        /// Gets the room's channel prefix. Example: the single channel 'RoomXName' and 'RoomXNamePrefix'. (Sample of dereferenced value: <c>"Room"</c>.)
        /// </summary>
        public string ChannelPrefix { get; }

        /// <summary>
        /// Gets the room's index. Example: the single channel 'RoomXName' and 'RoomXNameIndex'. (Sample of dereferenced value: <c>"8"</c>.)
        /// </summary>
        public string ChannelIndex { get; }

        /// <summary>
        /// Gets the room channel's generated letter. Example: the double-channel 'RoomXName' and 'RoomXChannel'. (Sample of dereferenced value: <c>"A"</c>..<c>"Z"</c>)
        /// </summary>
        public string ChannelAlpha { get; }

        /// <summary>
        /// Gets the sheet's designator. Example: 'RoomXSheet'. (Dereferenced value could be <c>"D1+(A+B)"</c>, for example, or <c>""</c>.)
        /// </summary>
        public string SheetDesignator { get; }

        /// <summary>
        /// Gets the sheet's number. Example: the double-channel 'RoomXSheet' and 'RoomXSheetN'. (Dereferenced value could be <c>"12"</c> or <c>"[12,13]"</c>.)
        /// </summary>
        public string SheetNumber { get; }

        /// <summary>
        /// Gets the document's number. Example: 'RoomXDoc'. (Dereferenced value could be <c>"12"</c> or <c>"Test3+[8,11,12,13]"</c>.)
        /// </summary>
        public string DocumentNumber { get; }

        /// <summary>
        /// Fields are stored as given; nulls are not replaced with empty strings.
        /// </summary>
        public RoomDetails(string roomName, string channelPrefix, string channelIndex, string channelAlpha, string sheetDesignator, string sheetNumber, string documentNumber)
        {
            RoomName = roomName;
            ChannelPrefix = channelPrefix;
            ChannelIndex = channelIndex;
            ChannelAlpha = channelAlpha;
            SheetDesignator = sheetDesignator;
            SheetNumber = sheetNumber;
            DocumentNumber = documentNumber;
        }
    }
}

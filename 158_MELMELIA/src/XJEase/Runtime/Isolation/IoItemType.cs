namespace MELMELIA.XJEase.Runtime.Isolation
{
    /// <summary>
    /// Marks the type of an item being sent/received from the shared memory stream
    /// </summary>
    internal enum IoItemType : byte
    {
        /// <summary>
        /// Text is being sent/received (using Microsoft string LEB128)
        /// </summary>
        Text = 0x01,

        /// <summary>
        /// Formatted output is being sent/received
        /// </summary>
        Formatted = 0x02,

        /// <summary>
        /// Notification that a runtime signalled that testing of a function is finished.
        /// </summary>
        FunctionFinished = 0x03,

        /// <summary>
        /// Notification that the parent runtime signalled that testing of a condition is finished
        /// </summary>
        ConditionFinished = 0x04,

        /// <summary>
        /// Notification that the stream has been closed at the sender end, and no more writes will be
        /// accepted
        /// </summary>
        Eof = 0xff
    }
}

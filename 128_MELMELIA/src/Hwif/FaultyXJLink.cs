namespace MELMELIA.Hwif
{
    /// <summary>
    /// Represents an XJLink in a state where it can't be identified, but is known to be an XJLink.
    /// </summary>
    /// <remarks>
    /// A generic Exception is thrown if it's not an XJLink at all.
    /// </remarks>
    public class FaultyXJLink : XJLink
    {
        /// <summary>
        /// The description of the observed fault
        /// </summary>
        /// <remarks>
        /// <para>
        /// Used in diagnostic tools to allow users to know what is wrong with the XJLink so
        /// that they can take it back for repair, or effect the fix themselves where possible.
        /// </para>
        /// <para>
        /// The message is intended for smart users and does not itself give instructions how to
        /// go about returning or repairing the device.
        /// </para>
        /// </remarks>
        public string FaultMessage { get { return m_message; } }

        /// <summary>
        /// The message is stored unchanged and returned by FaultMessage. The PXI updater checks for
        /// this type to let a forced update continue.
        /// </summary>
        internal FaultyXJLink(XJLinkParams parameters, string message)
            : base(parameters)
        {
            m_message = message;
        }

        private string m_message;
    }
}

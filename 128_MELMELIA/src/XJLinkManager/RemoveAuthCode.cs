using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    /// <summary>
    /// Class for removing an authorisation code
    /// </summary>
    internal class RemoveAuthCode : IAuthCodeUpdateCommand
    {
        /// <summary>
        /// Refers to a slot position in the block, not a code value, so removal needs no knowledge
        /// of the code itself.
        /// </summary>
        private readonly int m_slotIndex;


        /// <summary>
        /// Initialises a new instance of the <see cref="RemoveAuthCode"/> class.
        /// </summary>
        /// <param name="slotIndex">Index of the authorisation slot.</param>
        public RemoveAuthCode(int slotIndex)
        {
            m_slotIndex = slotIndex;
        }


        /// <summary>
        /// Validates the authorisation is for the XJLink
        /// </summary>
        /// <param name="fpgaHash">Hash over the FPGA identifiers of the XJLink</param>
        /// <remarks>This method performs no action when removing an authorisation code.</remarks>
        /// <exception cref="HardwareException">Thrown if code is invalid for the specified XJLink.</exception>
        public virtual void ValidateXJLink(uint fpgaHash)
        {
            // No action
        }

        /// <summary>
        /// Modifies the specified authorisation code block
        /// </summary>
        /// <param name="authCodeBlock">The authorisation code block.</param>
        public virtual void Update(AuthCodeBlock authCodeBlock)
        {
            // The slot index is passed through unchecked; behaviour for an index outside the block
            // rests with Invalidate.
            authCodeBlock.Invalidate(m_slotIndex);
        }
    }
}

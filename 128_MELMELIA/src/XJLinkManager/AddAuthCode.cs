using System;
using System.Collections.Generic;
using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    /// <summary>
    /// Class for adding an authorisation code
    /// </summary>
    internal class AddAuthCode : IAuthCodeUpdateCommand
    {
        private readonly XJLink m_link;
        private readonly AuthCode m_authCode;
        private readonly IXJLinkMgrLog m_log;
        /// <summary>
        /// Filled by nothing in this class; starts empty for every command instance.
        /// </summary>
        private readonly List<int> m_redundantCodes;


        /// <summary>
        /// Initialises a new instance of the <see cref="AddAuthCode"/> class.
        /// </summary>
        /// <param name="link">The XJLink.</param>
        /// <param name="authCode">The authorisation code to add.</param>
        /// <param name="log">The log.</param>
        public AddAuthCode(XJLink link, AuthCode authCode, IXJLinkMgrLog log)
        {
            m_link = link;
            m_authCode = authCode;
            m_log = log;
            m_redundantCodes = new List<int>();
        }


        /// <summary>
        /// Validates the authorisation is for the XJLink
        /// </summary>
        /// <param name="fpgaHash">Hash over the FPGA identifiers of the XJLink</param>
        /// <exception cref="HardwareException">Thrown if code is invalid for the specified XJLink.</exception>
        public virtual void ValidateXJLink(uint fpgaHash)
        {
            // Parallel links are matched on type alone; every other link type must carry a USB
            // code tied to this unit's FPGA hash.
            if (m_link.Type == XJLinkType.XJLink1Parallel)
            {
                if (m_authCode.Type != XJLinkType.XJLink1Parallel)
                    throw new HardwareException("Authorisation code is not valid for this XJLink type");
            }
            else
            {
                if (m_authCode.Type != XJLinkType.XJLink2Usb)
                    throw new HardwareException("Authorisation code is not valid for this XJLink type");
                // Binds the code to one physical adapter, so a valid USB code from another unit is
                // rejected.
                if (fpgaHash != m_authCode.FpgaIdHash)
                    throw new HardwareException("Authorisation code is not valid for this XJLink");
            }
        }
    }
}

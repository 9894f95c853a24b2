/*
 * Writes updated authorisation codes to an XJLink's EEPROM, as one step in the EepromUpdater
 * sequence. Validate adds a device-identity check to the base checks. DoWrite lets the command
 * change the block, stores the block's raw bytes, and then announces the change through
 * AuthModified. The event is raised while the XJLink mutex is held.
 */
using System;

using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    class AuthCodeUpdater : EepromUpdater
    {
        public event EventHandler<AuthModifiedEventArgs> AuthModified;

        protected void raise_AuthModified(Object value0, AuthModifiedEventArgs value1)
        {
            var value = AuthModified;
            if (null != value)
                value(value0, value1);
        }
        
        private readonly XJLink m_link;
        private readonly AuthCodeBlock m_block;
        private readonly IAuthCodeUpdateCommand m_command;

        public AuthCodeUpdater(XJLink link, AuthCodeBlock authCodeBlock, IAuthCodeUpdateCommand command)
            : base(link)
        {
            m_link = link;
            m_block = authCodeBlock;
            m_command = command;
        }

        /// <summary>
        /// The base checks run first, so the command only sees the FPGA id hash of a link that has
        /// already passed them.
        /// </summary>
        protected override void Validate(ref RawHandle raw)
        {
            base.Validate(ref raw);
            m_command.ValidateXJLink(raw.GetFpgaIdHash());
        }

        /// <summary>
        /// The block is changed in memory, then written to the AuthCodes address. AuthModified
        /// fires only after the write, so handlers see data that is already stored on the device.
        /// </summary>
        protected override void DoWrite(ref RawHandle raw)
        {
            m_command.Update(m_block);
            raw.WriteEeprom(EepromAddress.AuthCodes, m_block.RawData);
            // The finally block releases the mutex even if a handler throws, so a failing
            // subscriber cannot leave it held.
            NativeUtils.XJLinkMutexTake();
            try
            {
                raise_AuthModified(this, new AuthModifiedEventArgs(Link, m_block));
            }
            finally
            {
                NativeUtils.XJLinkMutexRelease();
            }
            GC.KeepAlive(this);
        }
    }
}

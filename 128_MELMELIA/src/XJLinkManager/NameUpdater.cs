/*
 * An EEPROM updater that exposes NameChanged and NameError events through null-checked raise
 * helpers. It keeps a name string and a pointer to native link info.
 */
using System;

using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    class NameUpdater : EepromUpdater
    {
        public event EventHandler<XJLinkChangedEventArgs> NameChanged;

        /// <summary>
        /// The delegate is copied to a local first, so an unsubscribe between the null check and
        /// the call cannot lead to a null invocation.
        /// </summary>
        protected void raise_NameChanged(Object value0, XJLinkChangedEventArgs value1)
        {
            var value = NameChanged;
            if (null != value)
                value(value0, value1);
        }
        
        public event EventHandler<XJLinkErrorEventArgs> NameError;

        protected void raise_NameError(Object value0, XJLinkErrorEventArgs value1)
        {
            var value = NameError;
            if (null != value)
                value(value0, value1);
        }
        
        private string m_name;
        private unsafe XJLINK_INFO* m_info;
    }
}

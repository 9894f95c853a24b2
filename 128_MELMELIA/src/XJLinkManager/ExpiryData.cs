/*
 * Answers licence-expiry lookups by serial number from a signed list file, checked with the given
 * RSA provider. The constructor records the file name and key and then calls Refresh. After that,
 * the indexer's answer depends on whether a decode error is recorded.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

using MELMELIA.Hwif;

namespace MELMELIA.XJLinkManager
{
    /// <summary>
    /// Provides lookups of licence expiry date information based on whether
    /// a digitally signed license file is validated.
    /// </summary>
    partial class ExpiryData
    {
        private static readonly TimeSpan MaxListAge = TimeSpan.FromDays(31.0);

        private string m_fileName;
        private string m_decodeError;
        private readonly Dictionary<int, DateTime> m_expiryDates;

        RSACryptoServiceProvider m_rsa;

        public string MaintenanceList { get { return m_fileName; } }
        public string DecodeError { get { return m_decodeError; } }
        /// <summary>
        /// Once a decode error is set, every serial returns ExpiryInvalid. Otherwise a serial not
        /// in the dictionary returns ExpiryNever, so for example serial 42 with no entry never
        /// expires.
        /// </summary>
        public DateTime this[int serial]
        {
            get
            {
                if (m_decodeError != null)
                {
                    // The license file isn't valid (and may be missing).
                    return XJLink.ExpiryInvalid;
                }
                else
                {
                    DateTime expires;
                    if (m_expiryDates.TryGetValue(serial, out expires))
                        return expires;
                    else
                        return XJLink.ExpiryNever;
                }
            }
        }

        public ExpiryData(RSACryptoServiceProvider rsa, string listFileName)
        {
            m_fileName = listFileName;
            // The dictionary is created before Refresh runs, so it exists by the time Refresh is
            // called.
            m_expiryDates = new Dictionary<int, DateTime>();
            m_rsa = rsa;

            Refresh();
        }
    }
}

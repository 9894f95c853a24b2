/*
 * Serializable version number for formatted log files; XmlEnum writes Base as "1" in XML.
 */
using System.Xml.Serialization;

namespace MELMELIA.AppsCommon.Output
{
    [System.Serializable]
    public enum FormattedLogVersion
    {
        /// <summary>Base logfile. Everything default.</summary>
        [XmlEnum("1")]                                   Base                        = 1
    }
}

/*
 * Serializable pair of an identifier and its text, written by the XML serializer as the Id and
 * Text elements.
 */
using System;

namespace MELMELIA.AppsCommon.BusinessLayer.Localisation
{
    [Serializable]
    public class DefinedOutputString
    {
        public DefinedOutputString()
        {
        }

        [System.Xml.Serialization.XmlElement("Id")]
        public string Id { get; set; }

        [System.Xml.Serialization.XmlElement("Text")]
        public string Text { get; set; }
    }
}

/*
 * XML-serialised root holding the per-balloon states that BalloonTipManager loads and saves; the
 * list starts empty rather than null.
 */
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Serialization;
using MELMELIA.Settings;

namespace MELMELIA.Controls.Balloons
{
    [XmlRoot]
    [NoMigration]
    public class BalloonTipSettings : ICanSerialize
    {
        [XmlElement]
        public SerializableList<BalloonTipState> Settings { get; set; } = new SerializableList<BalloonTipState>();
    }
}

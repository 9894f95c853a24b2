using System.Xml.Serialization;

namespace MELMELIA.Controls.Balloons
{
    /// <summary>How often one balloon tip has been shown; the count is stored, the session flag is not.</summary>
    public class BalloonTipState
    {
        public BalloonTipState()
        {
        }

        public BalloonTipState(BalloonTipDefinition balloon)
        {
            Id = balloon.Id;
        }

        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public int Count { get; set; }

        [XmlIgnore]
        public bool ShownThisSession { get; set; }
    }
}

using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.OrcadCapture.Tcl;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses
{
    /// <summary>
    /// A net of the design; combined nets of one name keep the ids of each (the ids its colour is set by).
    /// </summary>
    public class Net : DesignerNetBase
    {
        readonly List<string> m_ids = new List<string>();
        readonly List<IDesignerPin> m_pins = new List<IDesignerPin>();

        public override bool IsPowerNet => IsPowerName();

        public override bool IsGroundNet => IsGroundName();

        public override IEnumerable<string> LineIds => m_ids;

        public override IEnumerable<IDesignerPin> Pins => m_pins;

        /// <summary>
        /// Expects "MELMELIA Net Name" and "MELMELIA Net Id".
        /// </summary>
        public void Parse(List<string> details)
        {
            try
            {
                if (details.Count < 2)
                {
                    throw new ProjectExtractorException("Unable to parse net", "Missing details");
                }
                Name = TclParserHelper.SplitDetailLine(details[0], "MELMELIA Net Name", false, "Unable to parse net name");
                m_ids.Add(TclParserHelper.SplitDetailLine(details[1], "MELMELIA Net Id", false, $"Unable to parse net '{Name}' ID"));
            }
            catch (ProjectExtractorException e)
            {
                e.ParserLines = details;
                throw;
            }
        }

        public void Combine(Net other)
        {
            m_ids.AddRange(other.m_ids);
        }

        public void AddPin(Pin pin)
        {
            m_pins.Add(pin);
        }
    }
}

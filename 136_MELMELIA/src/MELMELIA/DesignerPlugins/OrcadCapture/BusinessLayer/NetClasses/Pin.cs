using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.OrcadCapture.Tcl;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses
{
    /// <summary>
    /// A pin of a placed part, read from its port occurrence's lines.
    /// </summary>
    public class Pin : IDesignerPin
    {
        readonly ProjectExtractor m_extractor;
        Component m_component;

        public Pin(Component component, ProjectExtractor extractor)
        {
            m_component = component;
            m_extractor = extractor;
        }

        public string Number { get; private set; }

        /// <summary>Null for an unconnected pin.</summary>
        public IDesignerNet Net { get; private set; }

        public string ComponentReference => m_component.Reference;

        /// <summary>
        /// Expects "MELMELIA DboPortOccurrence Id", "MELMELIA Pin Number" and "MELMELIA Pin Net" (empty when the pin
        /// is unconnected). Lines that do not start with a port occurrence are no pin: false.
        /// </summary>
        public bool Parse(List<string> details)
        {
            try
            {
                if (!details[0].StartsWith("MELMELIA DboPortOccurrence Id" + TclParserHelper.MelmeliaSplitter))
                {
                    return false;
                }
                if (details.Count < 3)
                {
                    throw new ProjectExtractorException("Unable to parse pin", $"Missing details on component '{ComponentReference}'");
                }

                Number = TclParserHelper.SplitDetailLine(details[1], "MELMELIA Pin Number", false, $"Unable to parse pin number on component '{ComponentReference}'");
                var netName = TclParserHelper.SplitDetailLine(details[2], "MELMELIA Pin Net", true, $"Unable to parse net of pin {Number} on component '{ComponentReference}'");
                if (netName != "")
                {
                    Net = m_extractor.GetNet(netName);
                }
                return true;
            }
            catch (ProjectExtractorException e)
            {
                e.ParserLines = details;
                throw;
            }
        }

        /// <summary>
        /// Moves the pin to the component that another section of its package was combined into.
        /// </summary>
        public void CombineComponent(Component component)
        {
            m_component = component;
        }

        public override string ToString() => ComponentReference + "." + Number;
    }
}

/*
 * A server panel view created under a fixed panel name, passed as both name arguments, that reads
 * and writes the netlist up-to-date flag on its form.
 */
using DXP;

namespace MELMELIA.Melnotro.PresentationLayer
{
    internal class AssistantPanel : ServerPanelView
    {
        public const string PanelName = "SellaTor";

        private readonly AssistantPanelForm m_form;

        public AssistantPanel(ServerPanelForm form)
            : base(form, PanelName, PanelName)
        {
            m_form = form as AssistantPanelForm;
        }

        public bool NetlistUpToDate
        {
            get => m_form.NetlistUpToDate;
            set => m_form.NetlistUpToDate = value;
        }
    }
}

using MELMELIA.XJEase.Target;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Implements the ITargetSwd interface allowing syscalls to be communicated from XJEase.
    /// </summary>
    public class TargetSwd : ITargetSwd
    {
        private readonly IRuntimeJtag m_jtag;

        internal TargetSwd(IRuntimeJtag jtag)
        {
            m_jtag = jtag;
        }

        public void StartSwdBlock()
        {
            // Only the outermost SWD block switches SWD mode on, and only it is checked against
            // HOLDOFF, before the nesting is raised so that a refused block leaves no depth behind.
            if (!m_jtag.InSwdBlock && m_jtag.Chain.InHoldOff)
                throw new XJEaseRuntimeException("Cannot initialise an SWD block inside a HOLDOFF block.");

            if (!m_jtag.EnterSwdBlock())
                return;

            m_jtag.EnableSwdMode();
        }

        public void EndSwdBlock()
        {
            // SWD mode is disabled only when LeaveSwdBlock reports that the outermost block has
            // closed, which keeps Enter and Leave paired.
            if (m_jtag.LeaveSwdBlock())
                m_jtag.DisableSwdMode();
        }

        public void RawSend(IntValue length, IntValue data)
        {
            m_jtag.SwdRawSend(length, data);
        }

        public void RawReceive(IntValue length, ref IntValue data)
        {
            data = m_jtag.SwdRawReceive(length);
        }

        public void Read(IntValue ap, IntValue address, ref IntValue data)
        {
            // A non-zero ap selects an access port read; zero selects a debug port read.
            data = m_jtag.SwdRead((bool)ap, address);
        }

        public void Write(IntValue ap, IntValue address, IntValue data)
        {
            m_jtag.SwdWrite((bool)ap, address, data);
        }
    }
}

/*
 * Lets a caller-supplied predicate act as a WarningCheck. SetCheckProperties stores the circuit,
 * board and component, and Check later hands them to the predicate.
 */
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{ 
    public class ConnectionWarningCheck : WarningCheck
    {
        protected ConnectionWarningCheckHandler m_checkHandler = null;
        public delegate bool ConnectionWarningCheckHandler(NCCircuit circuit, NCBoard contextBoard, NCComponent comp);

        protected NCCircuit m_circuit = null;
        protected NCBoard m_contextBoard = null;
        protected NCComponent m_comp = null;

        public ConnectionWarningCheck(ConnectionWarningCheckHandler checkHandler)
        {
            m_checkHandler = checkHandler;
        }

        public void SetCheckProperties(NCCircuit circuit, NCBoard contextBoard, NCComponent comp)
        {
            m_circuit = circuit;
            m_contextBoard = contextBoard;
            m_comp = comp;
        }

        public override bool Check()
        {
            // A null handler makes Check return false. Properties never set are passed to the
            // handler as null.
            return m_checkHandler != null && m_checkHandler(m_circuit, m_contextBoard, m_comp);
        }
    }
}

/*
 * Rejects external hardware use inside a JTAG hold-off block. Outside hold-off RunCheck returns at
 * once; inside, a throwaway ExternalHardware scan collects the hardware of each external
 * component's board that is being driven, tristated or read. Any accessed hardware with an
 * unsynchronised link raises an error, and otherwise accessed hardware raises an error only when
 * the chain also needs a read or has been modified.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Runtime;
using MELMELIA.Runtime.ExternalHardware;

namespace MELMELIA.XJEase.Runtime
{
    internal class ExternalHardwareInHoldoffCheck
    {
        private readonly IRuntimeJtag m_runtimeJtag;
        private readonly JtagChain m_chain;

        public ExternalHardwareInHoldoffCheck(IRuntimeJtag runtimeJtag)
        {
            m_runtimeJtag = runtimeJtag;
            m_chain = runtimeJtag.Chain;
        }

        public void RunCheck()
        {
            if (!m_chain.InHoldOff)
            {
                return;
            }

            var extHardware = new ExternalHardware(m_runtimeJtag);
            extHardware.Evaluate();
            if (!extHardware.AccessingAny)
            {
                return;
            }

            // Unsynchronised access is checked first, so that is the error reported when both
            // conditions hold.
            if (extHardware.AccessingUnsynced)
            {
                throw new XJEaseRuntimeException($"Cannot access External Hardware ({extHardware.GetUnsyncedNames()}) inside a 'HOLDOFF' block.");
            }

            if (m_chain.ReadRequired || m_chain.ChainModified)
            {
                throw new XJEaseRuntimeException($"Cannot use JTAG and External Hardware ({extHardware.GetAccessedNames()}) together inside a 'HOLDOFF' block.");
            }
        }

        /// <summary>
        /// Lists are created on the first add, so a null list doubles as the empty flag behind
        /// AccessingAny and AccessingUnsynced.
        /// </summary>
        private class ExternalHardware
        {
            private readonly IRuntimeJtag m_runtimeJtag;
            private List<IExternalHardware> m_allAccessed;
            private List<IExternalHardware> m_unsyncedAccessed;

            public bool AccessingAny => m_allAccessed != null;
            public bool AccessingUnsynced => m_unsyncedAccessed != null;

            public ExternalHardware(IRuntimeJtag runtimeJtag)
            {
                m_runtimeJtag = runtimeJtag;
            }

            public void Evaluate()
            {
                foreach (var cpt in m_runtimeJtag.ExternalComponents)
                {
                    Register(cpt.Board.ExternalHardware);
                }
            }

            public string GetAccessedNames()
            {
                return FormatNames(m_allAccessed);
            }

            public string GetUnsyncedNames()
            {
                return FormatNames(m_unsyncedAccessed);
            }

            private void Register(IExternalHardware externalHardware)
            {
                if (Accessing(externalHardware))
                {
                    AddAccessedHardware(externalHardware);
                }
            }

            private void AddAccessedHardware(IExternalHardware externalHardware)
            {
                // Unsynchronised hardware is also added to the full list below, so AccessingAny is
                // true whenever AccessingUnsynced is.
                if (!externalHardware.IsLinkSynchronised)
                {
                    if (m_unsyncedAccessed == null)
                    {
                        m_unsyncedAccessed = new List<IExternalHardware>();
                    }

                    m_unsyncedAccessed.Add(externalHardware);
                }

                if (m_allAccessed == null)
                {
                    m_allAccessed = new List<IExternalHardware>();
                }

                m_allAccessed.Add(externalHardware);
            }
            
            private static bool Accessing(IExternalHardware hw)
            {
                // Hardware counts as accessed when it is tristated or driven, or a read is in
                // progress; any other state is ignored.
                return hw.State == ExternalHardwareStateMachine.HardwareState.Tristate
                       || hw.State == ExternalHardwareStateMachine.HardwareState.Driven
                       || hw.ReadState == ExternalHardwareStateMachine.ReadingState.InProgress;
            }

            private static string FormatNames(IEnumerable<IExternalHardware> externalHardware)
            {
                // A null list, meaning nothing was recorded, formats as an empty string.
                return externalHardware != null
                    ? string.Join(", ", externalHardware.Select(x => x.Name))
                    : "";
            }
        }
    }
}

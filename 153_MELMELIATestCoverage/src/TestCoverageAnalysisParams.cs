/*
 * Holds the switches that control coverage analysis: which external boards are enabled overall and
 * for connection test, and whether logic, external-pin logic, ICT-access-only logic and Dot6
 * testing run. Each Enable method reads the supplied config for normal coverage, but reads a
 * shared default-constructed config for max coverage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ConnectionTest;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses.ExternalHardware;

namespace MELMELIA.TestCoverage
{
    public class TestCoverageAnalysisParams
    {
        /// <summary>
        /// Built once and shared by every instance, and only read, as the settings source for max
        /// coverage.
        /// </summary>
        private static readonly ConnTestConfig m_defaultConnTestConfig = new ConnTestConfig();
        private readonly ConnTestConfig m_connTestConfig;
        public Dictionary<BoardType, bool> EnabledExternalHardware { get; }
        public Dictionary<BoardType, bool> EnabledExternalHardwareForConnTest { get; }

        public Dictionary<BoardType, bool> AllExternalHardwareDisabled 
        { 
            get
            {
                // Builds a new map on each read, with every BoardType value above Any set to
                // false.
                return Enum.GetValues(typeof(BoardType)).Cast<BoardType>().Where(t => t > BoardType.Any).ToDictionary(t => t, t => false);
            }
        }

        public TestCoverageAnalysisParams(ConnTestConfig connTestConfig, IEnumerable<ExternalBoard> externalBoards)
        {
            m_connTestConfig = connTestConfig?? new ConnTestConfig();
            // Duplicate board types make ToDictionary throw, since each type can be only one key.
            EnabledExternalHardware = externalBoards.ToDictionary(
                b =>b.Type, 
                b=>b.Enabled);
            
            void SetEnabledState(BoardType type, bool connTestState)
            {
               // A type is on for connection test when it is absent from the boards or enabled
               // there, and its config flag is set: a disabled board with the flag set gives
               // false, and a missing board with the flag set gives true.
               EnabledExternalHardwareForConnTest[type] = (!EnabledExternalHardware.ContainsKey(type) || EnabledExternalHardware[type]) && connTestState;
            }
            // Must be created before SetEnabledState runs, because the local function writes into
            // it; board types other than the four below keep their plain enabled value.
            EnabledExternalHardwareForConnTest = new Dictionary<BoardType, bool>(EnabledExternalHardware);
            SetEnabledState(BoardType.XJLink2_Pins, m_connTestConfig.EnableXJLink2Pins);
            SetEnabledState(BoardType.Spea_BedOfNails, m_connTestConfig.EnableSpeaBedOfNails);
            SetEnabledState(BoardType.Spea_FlyingProbe, m_connTestConfig.EnableSpeaFlyingProbe);
            SetEnabledState(BoardType.Takaya_FlyingProbe, m_connTestConfig.EnableTakayaFlyingProbe);
        }

        internal bool EnableExternalPinLogicTesting(bool isMax)
        {
            if (!isMax)
            {
                return m_connTestConfig.EnableExternalPinLogicTesting;
            }

            // Always off for Max Coverage
            return m_defaultConnTestConfig.EnableExternalPinLogicTesting;
        }

        internal bool EnableLogicTesting(bool isMax)
        {
            if (!isMax)
            {
                return m_connTestConfig.EnableLogicTesting;
            }

            // Always off for Max Coverage
            return m_defaultConnTestConfig.EnableLogicTesting;
        }

        internal bool EnableIctAccessOnlyLogicTesting(bool isMax)
        {
            if (!isMax)
            {
                return m_connTestConfig.EnableIctAccessOnlyLogicTesting;
            }

            // Always off for Max Coverage
            return m_defaultConnTestConfig.EnableIctAccessOnlyLogicTesting;
        }

        internal bool EnableDot6(bool isMax)
        {
            if (!isMax)
            {
                return m_connTestConfig.EnableDot6;
            }

            // Always off for Max Coverage
            return m_defaultConnTestConfig.EnableDot6;
        }
    }
}

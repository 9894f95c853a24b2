using System;
using MELMELIA.Hwif.XJLink1;
using MELMELIA.Hwif.XJLink2;

namespace MELMELIA.Hwif.XJLinkTest
{
    /// <summary>
    /// XJLink Self-test item to check that the PCB ID matches the hardware version
    /// </summary>
    [XJLinkTestName("PCB ID test")]
    internal class PcbIdTest : XJLinkTestItem
    {
        // Generally each hardware version has a single PCB ID value.
        // However, in exceptional cases one hardware version may have more than one PCB ID value.
        private static readonly KnownCombination[] m_knownCombinations = new KnownCombination[]
        {
            new KnownCombination(2, 5, 3),
            new KnownCombination(2, 6, 20)
        };


        /// <summary>
        /// Gets a value indicating whether this instance is internal.
        /// </summary>
        /// <value><c>true</c> if this instance is internal; otherwise, <c>false</c>.</value>
        public override bool IsInternal => true;


        /// <summary>
        /// Runs this specific test.
        /// </summary>
        protected override void RunTestSpecific()
        {
            // The handle is disposed on every path, including the early returns after an error is
            // appended.
            using (var link = OpenHandle())
            {
                Version hwVersion = link.Device.HardwareVersion;
                ushort pcbId = link.ReadFpgaStatusRegister(StatusRegister.PcbVersion, false);

                OutputText("Hardware version: {0}", hwVersion);
                OutputText("PCB ID: 0x{0:X2}", pcbId);

                // Both directions are checked so that an unknown hardware version with a known PCB
                // ID, or the reverse, is still reported; a pair where neither side is in the table
                // passes both lookups.
                if (!LookupHardwareVersion(hwVersion, pcbId))
                {
                    AppendError("The PCB ID is not valid for this hardware version");
                    return;
                }
                if (!LookupPcbId(pcbId, hwVersion))
                {
                    AppendError("The hardware version is not valid for this PCB ID");
                    return;
                }
            }
        }

        /// <summary>
        /// Fails only when the hardware version appears in the table and none of its entries has
        /// this PCB ID; for example version 2.5 with PCB ID 20 fails, version 3.0 with any ID
        /// passes.
        /// </summary>
        private bool LookupHardwareVersion(Version hwVersion, int pcbId)
        {
            bool hardwareVersionRecognized = false;
            foreach (KnownCombination combination in m_knownCombinations)
            {
                // Version.Equals compares every component, so a device reporting 2.5.0 would not
                // match the table entry 2.5 built from two parts.
                if (combination.HardwareVersion.Equals(hwVersion))
                {
                    hardwareVersionRecognized = true;
                    if (combination.PcbId == pcbId)
                        return true;
                }
            }
            return !hardwareVersionRecognized; // Return 'OK' if the hardware version is not known
        }

        /// <summary>
        /// Mirror of the hardware version lookup: fails only when the PCB ID is listed and none of
        /// its entries has this hardware version.
        /// </summary>
        private bool LookupPcbId(int pcbId, Version hwVersion)
        {
            bool pcbIdRecognized = false;
            foreach (KnownCombination combination in m_knownCombinations)
            {
                if (combination.PcbId == pcbId)
                {
                    pcbIdRecognized = true;
                    if (combination.HardwareVersion.Equals(hwVersion))
                        return true;
                }
            }
            return !pcbIdRecognized; // Return 'OK' if the PCB ID is not known
        }


        /// <summary>
        /// A value type holding one allowed pairing; several entries may share a hardware version
        /// or a PCB ID.
        /// </summary>
        private struct KnownCombination
        {
            public readonly Version HardwareVersion;
            public readonly int PcbId;

            public KnownCombination(int majorVersion, int minorVersion, int pcbId)
            {
                HardwareVersion = new Version(majorVersion, minorVersion);
                PcbId = pcbId;
            }
        }
    }
}

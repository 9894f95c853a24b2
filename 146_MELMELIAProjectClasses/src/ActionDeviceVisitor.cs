using System;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Use to specify operations that should be performed depending on the device visited.
    /// </summary>
    internal class ActionDeviceVisitor : IDeviceVisitor
    {
        /// <summary> Action to be performed on a <see cref="IgnoredDevice" />. </summary>
        private readonly Action<IgnoredDevice> m_ignored;
        /// <summary> Actiont to be performed on a <see cref="JtagDevice" />. </summary>
        private readonly Action<JtagDevice> m_jtag;
        /// <summary> Action to be performed on a <see cref="LogicDevice" />. </summary>
        private readonly Action<LogicDevice> m_logic;
        /// <summary> Action to be performed on a <see cref="MulticoreDevice" />. </summary>
        private readonly Action<MulticoreDevice> m_multicore;
        /// <summary> Action to be performed on a <see cref="TestDevice" />. </summary>
        private readonly Action<TestDevice> m_test;
        /// <summary> Action to be performed on a <see cref="UnfittedDevice" />. </summary>
        private readonly Action<UnfittedDevice> m_unfitted;
        /// <summary> Action to be performed on a <see cref="ExcludedDevice" />. </summary>
        private readonly Action<ExcludedDevice> m_excluded;
        /// <summary> Action to be performed on a <see cref="JtagDevice" /> and <see cref="TestDevice" />. </summary>
        private readonly Action<JtagDevice, TestDevice> m_jtagTest;
        /// <summary> Action to be performed on a <see cref="MulticoreDevice" /> and <see cref="TestDevice" />.</summary>
        private readonly Action<MulticoreDevice, TestDevice> m_multicoreTest;
        /// <summary> Default action to be performed if there is no action specified for a device. </summary>
        private readonly Action<Device> m_default;

        public ActionDeviceVisitor(Action<IgnoredDevice> ignored,
        Action<JtagDevice> jtag,
        Action<LogicDevice> logic,
        Action<MulticoreDevice> multicore,
        Action<TestDevice> test,
        Action<UnfittedDevice> unfitted,
        Action<ExcludedDevice> excluded,
        Action<JtagDevice, TestDevice> jtagTest,
        Action<MulticoreDevice, TestDevice> multicoreTest,
        Action<Device> @default)
        {
            m_ignored = ignored;
            m_jtag = jtag;
            m_logic = logic;
            m_multicore = multicore;
            m_test = test;
            m_unfitted = unfitted;
            m_excluded = excluded;
            m_jtagTest = jtagTest;
            m_multicoreTest = multicoreTest;
            // With no default given, unhandled devices are skipped silently.
            m_default = @default ?? ((Device _) => { });
        }

        public void Visit(JtagDevice device)
        {
            (m_jtag ?? m_default)(device);
        }

        public void Visit(IgnoredDevice device)
        {
            (m_ignored ?? m_default)(device);
        }

        public void Visit(LogicDevice device)
        {
            (m_logic ?? m_default)(device);
        }

        public void Visit(MulticoreDevice device)
        {
            (m_multicore ?? m_default)(device);
        }

        public void Visit(TestDevice device)
        {
            (m_test ?? m_default)(device);
        }

        public void Visit(UnfittedDevice device)
        {
            (m_unfitted ?? m_default)(device);
        }

        public void Visit(ExcludedDevice device)
        {
            (m_excluded ?? m_default)(device);
        }

        /// <summary>
        /// Without a combined action, the separate JTAG and test actions each run if present; the
        /// default runs, only on the JTAG device, when both are missing.
        /// </summary>
        public void Visit(JtagDevice jtagDevice, TestDevice testDevice)
        {
            if (m_jtagTest == null)
            {
                if (m_jtag == null && m_test == null)
                {
                    m_default(jtagDevice);
                    return;
                }

                m_jtag?.Invoke(jtagDevice);
                m_test?.Invoke(testDevice);
            }
            else
            {
                m_jtagTest(jtagDevice, testDevice);
            }
        }

        /// <summary>
        /// Same fallback as the JTAG and test pair: separate actions if either exists, otherwise
        /// the default on the multicore device only.
        /// </summary>
        public void Visit(MulticoreDevice multicoreDevice, TestDevice testDevice)
        {
            if (m_multicoreTest == null)
            {
                if (m_multicore == null && m_test == null)
                {
                    m_default(multicoreDevice);
                    return;
                }

                m_multicore?.Invoke(multicoreDevice);
                m_test?.Invoke(testDevice);
            }
            else
            {
                m_multicoreTest(multicoreDevice, testDevice);
            }
        }
    }
}

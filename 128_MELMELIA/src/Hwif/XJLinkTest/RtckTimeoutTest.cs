/*
 * Checks that the hardware reports an RTCK timeout when connector pin 4 is set as RTCK and RTCK is
 * not active. It arms an event handler, applies the pin map, powers up and forces a TMS reset. It
 * accepts either a synchronous HardwareException or the first asynchronous error within 5 seconds.
 * The run fails unless that error's message contains "RTCK timeout".
 */
using System;
using System.Threading;

using MELMELIA.Hwif.XJLink2;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif.XJLinkTest
{
    [XJLinkTestName("RTCK timeout test")]
    class RtckTimeoutTest : XJLinkTestItem, IDisposable
    {
        protected override void RunTestSpecific()
        {
            var h = OpenHandle(false);
            try
            {
                var pm = PinmapFactory.StartWith(PinMappingType.MELMELIA, true);
                pm.Pins[3] = new ConnectorPin(PinUsage.Rtck, true);

                // Both are reset before subscribing so a result from an earlier run cannot satisfy
                // this one.
                m_exception = null;
                m_event.Reset();
                h.AsyncHardwareError += OnAsyncHardwareError;

                h.SetupPinMap(pm, true);
                h.SwitchPower(true);
                try
                {
                    // Force state machine into non-changing state to not
                    // require rtck detection. The next JTAG access should timeout
                    // as RTCK is not active, triggering an error condition.
                    h.ForceTmsReset();
                    // Returns after 5 seconds even if no error arrives; m_exception then stays
                    // null and the check below fails.
                    m_event.WaitOne(TimeSpan.FromSeconds(5), false);
                }
                catch (HardwareException ex)
                {
                    m_exception = ex;
                }

                if (m_exception == null || !m_exception.Message.Contains("RTCK timeout"))
                {
                    AppendError("RTCK timeout not detected");
                    throw new XJLinkTestFailedException();
                }
            }
            finally
            {
                // Errors while disposing are swallowed so they cannot replace the test's own
                // outcome.
                try
                {
                    if (h != null)
                    {
                        h.Dispose();
                    }
                }
                catch (HardwareException)
                {
                }
            }
        }

        /// <summary>
        /// Keeps only the first error but signals the event on every one.
        /// </summary>
        void OnAsyncHardwareError(object sender, AsyncHardwareErrorEventArgs e)
        {
            if (m_exception == null)
            {
                m_exception = e.Exception;
            }
            m_event.Set();
        }

        HardwareException m_exception;

        readonly ManualResetEvent m_event = new ManualResetEvent(false);

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_event.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

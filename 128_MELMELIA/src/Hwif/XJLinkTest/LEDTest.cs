/*
 * Has the operator confirm each LED in turn, red, yellow then green, by setting it to slow flash
 * and waiting for either a user answer or the link's button. Only links whose capabilities have
 * bit 1 set run it. A missing confirmation records an error and throws, so later LEDs are not
 * checked.
 */
using System;
using System.Threading;
using MELMELIA.PinMap;

namespace MELMELIA.Hwif.XJLinkTest
{
    /// <summary>
    /// Test the LEDs.
    /// </summary>
    [XJLinkTestName("LED test")]
    class LEDTest : InteractiveXJLinkTestItem
    {
        private bool m_xjlinkButtonPressed = false;

        private const string m_ledRed = "RED";
        private const string m_ledYellow = "YELLOW";
        private const string m_ledGreen = "GREEN";

        /// <summary>
        /// Example: capabilities 0b0110 shift to 0b011, whose low bit is 1, so the link is
        /// supported.
        /// </summary>
        public override bool SupportsXJLink(XJLink link) => (((int)link.Capabilities >> 1) & 1) == 1;

        protected override void RunTestSpecific()
        {
            using (var h = OpenHandle())
            {
                // The I/O has to be running for reading back the melmeLia pin, or 
                // that pin will look permanently high. So let's get the I/O
                // running.
                h.PioRead();

                TestLED(h, m_ledRed);
                TestLED(h, m_ledYellow);
                TestLED(h, m_ledGreen);
            }
        }

        private void TestLED(HardwareHandle h, string led)
        {
            if (led == m_ledRed) 
                h.Leds.Red = LedState.FlashSlow;
            else if (led == m_ledYellow)
                h.Leds.Yellow = LedState.FlashSlow;
            else if (led == m_ledGreen)
                h.Leds.Green = LedState.FlashSlow;

            // Reset before the prompt so a signal left from the previous LED cannot end this wait
            // at once.
            Event.Reset();

            OutputText(
                "{0} LED should be flashing\n" +
                "Press Space Bar or the XJLink button to pass test;\n" +
                "Press any other key to fail.", led);

            h.ButtonPressed += ButtonPressedHandler;

            m_xjlinkButtonPressed = false;
            try
            {
                // Index 1 is the cancellation handle, so cancelling ends the test instead of
                // counting as a failure.
                if (WaitHandle.WaitAny(new WaitHandle[] { Event, CancelToken.WaitHandle }) == 1)
                {
                    throw new OperationCanceledException();
                }

                lock (m_lockObj)
                {
                    // Either m_lastUserPassFail or a button press passes the LED; the check runs
                    // under m_lockObj.
                    if (!m_lastUserPassFail & !m_xjlinkButtonPressed)
                    {
                        AppendError("{0} LED should be flashing but wasn't.", led);
                        throw new XJLinkTestFailedException();
                    }
                }
            }
            finally
            {
                // Unsubscribing in finally stops this handler firing for the next LED or after the
                // test ends.
                h.ButtonPressed -= ButtonPressedHandler;
            }
        }

        private void ButtonPressedHandler(object sender, EventArgs e)
        {
            // The flag is set before the event so the waiting thread sees it when it wakes.
            m_xjlinkButtonPressed = true;
            Event.Set();
        }
    }
}

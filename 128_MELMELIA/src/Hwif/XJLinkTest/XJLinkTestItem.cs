/*
 * Base for XJLink2 self-tests. A subclass supplies RunTestSpecific; RunTest stores the link,
 * parameters and factory flag, clears old errors, runs it and maps the outcome to Passed, Failed
 * or Stopped. During a run a subclass opens the device through OpenHandle or OpenRawHandle, which
 * apply the safe pin map and start the yellow LED flashing. It polls CheckCancel, records faults
 * with AppendError and reports progress with OutputText through the UpdateOutput event. The last
 * handle opened is kept in m_hwif and disposed when RunTest ends. The test's name comes from its
 * XJLinkTestNameAttribute.
 */
namespace MELMELIA.Hwif.XJLinkTest
{
    using MELMELIA.Common;
    using MELMELIA.PinMap;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using MELMELIA.Hwif.XJLink2;
    using MELMELIA.Reflection;

    internal abstract class XJLinkTestItem : IXJLinkTestItem
    {
        /// <summary>
        /// Read by CheckCancel; a default token never signals, so a test that is given no token
        /// runs to its end.
        /// </summary>
        private CancellationToken cancelToken;
        /// <summary>
        /// Backing delegate for UpdateOutput, raised by OutputText.
        /// </summary>
        private EventHandler<OutputUpdateEventArgs> m_updateOutput;
        protected const double VoltagePercentError = 3;
        /// <summary>
        /// Seven bank voltages, highest first, shared with subclasses.
        /// </summary>
        protected static readonly int[] TestBankVoltages = new int[] { 
            3500, 3300, 2500, 1800, 1500, 1200, 1100
        };
        /// <summary>
        /// Two-second and quarter-second waits shared with subclasses.
        /// </summary>
        protected static readonly TimeSpan Timeout = TimeSpan.FromSeconds(2);
        protected static readonly TimeSpan ShortTimeout = TimeSpan.FromSeconds(0.25);
        private string m_testName;
        private XJLink m_xjlink;
        private TestParams m_params;
        private bool m_isFactoryTest;
        private bool m_requiresLoopBack;
        /// <summary>
        /// Handle from the latest OpenHandle call; the LED helpers drive it and RunTest's finally
        /// block disposes it.
        /// </summary>
        private XJLink2Handle m_hwif;
        /// <summary>
        /// Blink state for EnsureLedFlashingManual: whether its stopwatch has been started, and
        /// whether the LED is currently on.
        /// </summary>
        private bool m_manuallyFlashingLed;
        private bool m_manuallyFlashingState;
        protected abstract void RunTestSpecific();
        private readonly Stopwatch m_stopWatch = new Stopwatch();
        /// <summary>
        /// Cleared at the start of every RunTest and filled by AppendError and OnAsyncError.
        /// </summary>
        private readonly List<string> m_errorMessages = new List<string>();

        protected XJLinkTestItem()
        {
            // Reading the attribute here makes a subclass without XJLinkTestNameAttribute fail at
            // construction with InvalidOperationException.
            this.m_testName = GetNameFromType(base.GetType());
        }

        public virtual string Name
        {
            get
            {
                return this.m_testName;
            }
        }

        public CancellationToken CancelToken
        {
            get => this.cancelToken;
            set => this.cancelToken = value;
        }

        public virtual bool RequiresLoopback
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_requiresLoopBack;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            protected set
            {
                this.m_requiresLoopBack = value;
            }
        }

        public virtual bool IsInteractive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        public virtual bool IsInternal
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return false;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SupportsXJLink(XJLink link)
        {
            // By default only USB and PXI XJLink2 devices qualify; subclasses can override this.
            return (link.Type == XJLinkType.XJLink2Usb) || (link.Type == XJLinkType.XJLink2Pxi);
        }

        /// <summary>
        /// The fields are set before RunTestSpecific runs, so Link, Params and IsFactoryTest
        /// reflect this call.
        /// </summary>
        public XJLinkTestResult RunTest(XJLink xjlink, TestParams @params, [MarshalAs(UnmanagedType.U1)] bool isFactoryTest)
        {
            this.m_xjlink = xjlink;
            this.m_params = @params;
            this.m_isFactoryTest = isFactoryTest;
            this.m_errorMessages.Clear();
            try
            {
                this.RunTestSpecific();
                // Returning without an exception counts as Passed, even if OnAsyncError added
                // messages in the meantime.
                return XJLinkTestResult.Passed;
            }
            catch (XJLinkTestFailedException)
            {
                // XJLinkTestFailedException is a HardwareException, so it is caught first. Unlike
                // the general case below, its message is not added to ErrorMessages.
                return XJLinkTestResult.Failed;
            }
            catch (OperationCanceledException)
            {
                // CheckCancel raises this when the token is cancelled, so a cancelled run reports
                // Stopped rather than Failed.
                return XJLinkTestResult.Stopped;
            }
            catch (HardwareException exception)
            {
                // Other hardware errors are recorded and count as a failure. Any other exception
                // type leaves RunTest after the finally block has run.
                this.AppendError(exception.Message, new object[0]);
                return XJLinkTestResult.Failed;
            }
            finally
            {
                // Errors from disposing are swallowed, so they cannot replace the result already
                // chosen or an exception already in flight.
                try
                {
                    XJLink2Handle m_hwif = this.m_hwif;
                    if (m_hwif != null)
                    {
                        m_hwif.Dispose();
                    }
                }
                catch (HardwareException)
                {
                }
            }
        }

        public IList<string> ErrorMessages
        {
            get
            {
                // A read-only wrapper over the live list, so it also shows messages added after it
                // was fetched.
                return this.m_errorMessages.AsReadOnly();
            }
        }

        public event EventHandler<OutputUpdateEventArgs> UpdateOutput
        {
            // Synchronized add and remove both lock on this instance, so concurrent subscriptions
            // do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_updateOutput = (EventHandler<OutputUpdateEventArgs>)Delegate.Combine(this.m_updateOutput, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_updateOutput = (EventHandler<OutputUpdateEventArgs>)Delegate.Remove(this.m_updateOutput, value);
            }
        }

        /// <summary>
        /// Ignored by default; interactive tests can override it to react to keys.
        /// </summary>
        public virtual void OnKeyPressed([MarshalAs(UnmanagedType.U2)] char keyChar)
        {
        }

        protected XJLink Link
        {
            get
            {
                return this.m_xjlink;
            }
        }

        protected TestParams Params
        {
            get
            {
                return this.m_params;
            }
        }

        protected bool IsFactoryTest
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.m_isFactoryTest;
            }
        }

        protected XJLink2Handle OpenHandle([MarshalAs(UnmanagedType.U1)] bool handleAsyncErrors)
        {
            // Every handle is opened with the safe pin mapping and without taking power from USB.
            HardwareConfig config = new HardwareConfig {
                PinMap = PinmapFactory.Create(PinMappingType.Safe, true, PowerFromUsb.No)
            };
            HardwareHandle handle  = this.m_xjlink.GetHandle(config);
            this.m_hwif = handle as XJLink2Handle;
            // With handleAsyncErrors set, hardware errors raised asynchronously become entries in
            // ErrorMessages instead of stopping the test.
            if (handleAsyncErrors)
            {
                this.m_hwif.AsyncHardwareError += new EventHandler<AsyncHardwareErrorEventArgs>(this.OnAsyncError);
            }
            this.EnsureLedFlashing();
            GC.KeepAlive(this);
            return this.m_hwif;
        }

        protected XJLink2Handle OpenHandle()
        {
            return this.OpenHandle(true);
        }

        protected RawXJLink2Handle OpenRawHandle()
        {
            // The managed handle is opened first so that the LED flashes and RunTest disposes it.
            // The raw handle is then opened on the same device by serial number, device handle,
            // type and path. RunTest's cleanup disposes only m_hwif, not the returned raw handle.
            XJLink2Handle handle = this.OpenHandle(true);
            this.m_hwif = handle;
            RawXJLink2Handle handle2 = RawHandle.Open(this.m_hwif.SerialNumber, this.m_hwif.DeviceHandle, false, this.m_hwif.Type, handle.Device.DevicePath) as RawXJLink2Handle;
            GC.KeepAlive(this);
            return handle2;
        }

        protected void EnsureLedFlashing()
        {
            // Uses the device's own slow-flash mode and does nothing before a handle is open.
            XJLink2Handle m_hwif = this.m_hwif;
            if (m_hwif != null)
            {
                m_hwif.Leds.Yellow = LedState.FlashSlow;
            }
        }

        /// <summary>
        /// Call this repeatedly from a loop. The first call starts the stopwatch; each call made
        /// after at least 500 ms toggles the LED and restarts it. Polling every 100 ms therefore
        /// gives roughly 500 ms on and 500 ms off. m_hwif is used without a null check, so a handle
        /// must already be open.
        /// </summary>
        protected void EnsureLedFlashingManual()
        {
            //added new led control in separate procedure 
            // to kick the led off while testuing
            if (!this.m_manuallyFlashingLed)
            {
                this.m_manuallyFlashingLed = true;
                this.m_stopWatch.Restart();
            }

            if (this.m_stopWatch.Elapsed >= TimeSpan.FromMilliseconds(500))
            {
                bool currentState = !this.m_manuallyFlashingState;
                this.m_manuallyFlashingState = currentState;
                this.m_hwif.Leds.Yellow = currentState ? LedState.On : LedState.Off;
                this.m_stopWatch.Restart();
            }
        }

        protected void CheckCancel()
        {
            // ThrowIfCancellationRequested throws OperationCanceledException, which RunTest turns
            // into Stopped.
            this.CancelToken.ThrowIfCancellationRequested();
        }

        protected void AppendError(string format, params object[] args)
        {
            // With no arguments the text is stored as it is, so messages containing braces, such
            // as hardware exception text, are not parsed as format strings.
            string str = (args.Length == 0) ? format : string.Format(format, args);
            this.m_errorMessages.Add(str);
        }

        protected static int LoopBackConnectedPin(int pinNumber)
        {
            // Pins are paired ten apart: 3 maps to 13 and 13 back to 3, pin 10 maps to 0 and pin
            // 20 maps to 10.
            return ((pinNumber >= 10) ? (pinNumber - 10) : (pinNumber + 10));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected static bool IsFixedPin(int pinNumber)
        {
            // Only pins 10 and 20 count as fixed.
            switch (pinNumber)
            {
                case 10:
                case 20:
                    return true;
            }
            return false;
        }

        protected static double GetPercentageError(int readValue, int expectedValue)
        {
            // Gives the absolute difference as a percentage of the expected value: reading 3400
            // against 3500 gives 100 * 100 / 3500, about 2.86. Because the division is in double,
            // an expected value of 0 gives infinity, or NaN when both values are 0.
            return ((((double)Math.Abs((int)(readValue - expectedValue))) * 100.0) / ((double)expectedValue));
        }

        protected static int GetPPMError(int readValue, int expectedValue)
        {
            // expectedValue / 1000000 is the count per ppm, truncated. Expected 50,000,000 with a
            // reading of 50,000,100 gives 100 / 50 = 2; a reading of 49,999,900 gives -2.
            // expectedValue must be at least 1,000,000, or the integer division by zero throws.
            int num = Math.Abs((int)(readValue - expectedValue)) / (expectedValue / 1000000);
            if (readValue < expectedValue)
            {
                num = -num;
            }
            return num;
        }

        protected void OutputText(string format, params object[] args)
        {
            // Copying the delegate first stops a concurrent unsubscribe from nulling it between
            // the check and the call.
            EventHandler<OutputUpdateEventArgs> updateOutput = this.m_updateOutput;
            if (updateOutput != null)
            {
                // The text always goes through string.Format and is indented by four spaces, so
                // literal braces must be escaped even when no arguments are given.
                updateOutput(this, new OutputUpdateEventArgs("    " + string.Format(format, args)));
            }
        }

        private static string GetNameFromType(Type type)
        {
            XJLinkTestNameAttribute attribute = type.GetAttribute<XJLinkTestNameAttribute>(true);
            if (attribute == null)
            {
                throw new InvalidOperationException("XJLink test lacks a name");
            }
            return attribute.Name;
        }

        private void OnAsyncError(object sender, AsyncHardwareErrorEventArgs e)
        {
            // Passed with no arguments so that braces in the message are kept; the handler only
            // records the error and does not interrupt the test.
            this.AppendError(e.Exception.Message, new object[0]);
        }
    }
}

/*
 * Runs an ordered list of self tests against one XJLink on a background thread and reports
 * progress through events. The constructor builds the test list from fresh instances of each
 * registered type. It keeps the tests the link supports and, outside factory mode, drops internal
 * ones. StartRunTests stores the parameters, gives every listed test a shared cancellation token
 * and starts DoTests, which runs each item in turn and raises TestStarted, TestFinished and
 * finally TestingComplete or TestCancelled. StopRunningTests cancels that shared token and waits
 * for the thread, and SendKeyPress forwards input to whichever test DoTests last made current.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MELMELIA.Hwif.XJLinkTest
{
    public class XJLinkTestRunner : IXJLinkTestRunner
    {

        /// <summary>
        /// Events raised from DoTests fire on the worker thread, so their handlers run there and
        /// not on the thread that called StartRunTests.
        /// </summary>
        public virtual event EventHandler<OutputUpdateEventArgs> UpdateOutput;
        public virtual event EventHandler<OutputUpdateEventArgs> TestStarted;
        public virtual event EventHandler<TestFinishedEventArgs> TestFinished;
        public virtual event EventHandler TestingComplete;
        public virtual event EventHandler TestCancelled;

        private readonly XJLink m_xjlink;
        private readonly bool m_isFactoryTest;
        /// <summary>
        /// Set by StartRunTests; DoTests reads it to decide skips and passes it to each test.
        /// </summary>
        private TestParams m_params;

        private readonly List<IXJLinkTestItem> m_tests;
        /// <summary>
        /// Written by the worker thread in DoTests and read by SendKeyPress on the caller's thread;
        /// it stays null until the first test starts.
        /// </summary>
        private XJLinkTestItem m_currentTest;
        private Thread m_asyncThread;
        private CancellationTokenSource m_cancelSource;

        /// <summary>
        /// Built once when the type is initialised; the array order is the run order, which matters
        /// where a test relies on an earlier one.
        /// </summary>
        private static readonly Type[] m_testTypes = InitTestList();

        public virtual IEnumerable<IXJLinkTestItem> Tests
        {
            get
            {
                return m_tests;
            }
        }

        /// <summary>
        /// Creates a new instance of every registered type on each access, so each runner gets its
        /// own test objects and no state is shared between runners.
        /// </summary>
        public static IEnumerable<IXJLinkTestItem> AllTests
        {
            get
            {
                var result = new List<IXJLinkTestItem>(m_testTypes.Length);
                foreach (var testType in m_testTypes)
                {
                    result.Add((IXJLinkTestItem)Activator.CreateInstance(testType));
                }
                return result;
            }
        }


        public XJLinkTestRunner(XJLink xjlink, bool isFactoryTest)
        {
            m_xjlink = xjlink;
            m_tests = new List<IXJLinkTestItem>();
            // The check comes after m_tests is created but before any test is added.
            if (xjlink.Type == XJLink.ModelTypes.Original)
                throw new XJLinkIncompatibleException("Original XJLinks do not support self test");

            m_isFactoryTest = isFactoryTest;

            // lets add the base tests in . For the moment we are just going to always run them regardless of config
            foreach (var test in AllTests)
            {
                // A test is kept only if it supports this link, and an internal test only in
                // factory mode; for example, an internal test that supports the link is kept when
                // isFactoryTest is true and dropped when it is false.
                if (test.SupportsXJLink(xjlink))
                    if (m_isFactoryTest || !test.IsInternal)
                        m_tests.Add(test);
            }
        }

        public virtual void StartRunTests(TestParams @params)
        {
            m_params = @params;

            m_cancelSource = new CancellationTokenSource();
            // Eveyone gets the canceltoken 
            foreach (XJLinkTestItem item in m_tests)
            {
                // Every item in Tests gets the same token, so one Cancel reaches all of them.
                item.CancelToken = m_cancelSource.Token;
            }

            IEnumerable<IXJLinkTestItem> testsToDo = @params.SelectedTests;

            // A null selection means every test in Tests runs, in registration order.
            if (testsToDo == null)
            {
                testsToDo = m_tests;
            }

            m_asyncThread = new Thread(DoTests)
            {
                Name = "XJLinkTestRunner_Thread"
            };
            // The selection goes in as the thread argument, and DoTests casts it back.
            m_asyncThread.Start(testsToDo);
        }

        public virtual void StopRunningTests()
        {
            // Nothing happens if no run has been started.
            if (m_asyncThread != null)
            {
                // raise cancel
                m_cancelSource.Cancel();

                // give it 3 seconds
                if (!m_asyncThread.Join(3000))
                {
                    // TestCancelled is raised here only when the thread misses the 3 second
                    // deadline; if the thread ends in time, DoTests has already reported the
                    // cancellation itself.
                    m_asyncThread.Abort();
                    RaiseTestCancelled();
                }
            }
        }

        public virtual void SendKeyPress(char keyChar)
        {
            m_currentTest.OnKeyPressed(keyChar);
        }

        public static int ImplementedSelftestTypeCount {
          // Counts all registered test types, whether or not a given link supports them.
          get { return m_testTypes.Length; }
        }
        
        private void DoTests(Object obj)
        {
            IEnumerable<IXJLinkTestItem> items = (IEnumerable<IXJLinkTestItem>)obj;
            // Cancellation is checked only between tests, after the current test finishes and its
            // result has been reported.
            CancellationToken token = m_cancelSource.Token;
            foreach (XJLinkTestItem item in items)
            {
                m_currentTest = item;
                // Item output is relayed through UpdateOutput only while that item runs; the
                // finally block detaches the handler even if the test throws.
                item.UpdateOutput += XJLinkTestItem_OutputUpdated;
                try
                {
                    TestFinishedEventArgs testResult = null;
                    try
                    {
                        RaiseTestStarted(item.Name);
                        // && binds tighter than ||, so a test is skipped without running if it
                        // needs a loopback the parameters lack, or if it is interactive while the
                        // run is not.
                        if ((item.RequiresLoopback && !m_params.HaveLoopBack) || item.IsInteractive && !m_params.IsInteractive)
                        {
                            testResult = new TestFinishedEventArgs(XJLinkTestResult.Skipped);
                        }
                        else
                        {

                            XJLinkTestResult r = item.RunTest(m_xjlink, m_params, m_isFactoryTest);

                            // A pass with any recorded error messages becomes a failure; for
                            // example, Passed with two messages becomes Failed, and the finished
                            // args carry both messages.
                            if (item.ErrorMessages.Count > 0 && r == XJLinkTestResult.Passed)
                                r = XJLinkTestResult.Failed;

                            if (r == XJLinkTestResult.Failed)
                                testResult = new TestFinishedEventArgs(item.ErrorMessages);
                            else
                                testResult = new TestFinishedEventArgs(r);
                        }
                    }
                    catch (HardwareException ex)
                    {
                        // A hardware error becomes a failed result holding just its message; other
                        // exception types are not caught here.
                        List<String> errs = new List<string>(1);
                        errs.Add(ex.Message);
                        // Note: we do not rethrow, so any subsequent tests are still run
                        testResult = new TestFinishedEventArgs(errs);
                    }

                    RaiseTestFinished(testResult);
                    // A result that asks to stop cancels the shared token; the check below then
                    // sees it and ends the run with TestCancelled.
                    if (testResult.Stop)
                    {
                        // If we're asked to cancel we raise the cancellation token
                        m_cancelSource.Cancel();
                    }
                }
                finally
                {
                    item.UpdateOutput -= XJLinkTestItem_OutputUpdated;
                }

                if (token.IsCancellationRequested)
                {
                    RaiseTestCancelled();
                    return;
                }
            }

            // Reached only when every item ran without a cancellation.
            RaiseTestingComplete();
        }

        private void XJLinkTestItem_OutputUpdated(object sender, OutputUpdateEventArgs e)
        {
            RaiseUpdateOutput(e);
        }

        private void OutputText(string text)
        {
            RaiseUpdateOutput(new OutputUpdateEventArgs(text));
        }

        protected virtual void RaiseUpdateOutput(OutputUpdateEventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a call through null.
            EventHandler<OutputUpdateEventArgs> handler = UpdateOutput;
            if (handler != null) handler(this, e);
        }

        protected virtual void RaiseTestStarted(string item)
        {
            EventHandler<OutputUpdateEventArgs> handler = TestStarted;
            if (handler != null) handler(this, new OutputUpdateEventArgs(item));
        }

        protected virtual void RaiseTestFinished(TestFinishedEventArgs e)
        {
            EventHandler<TestFinishedEventArgs> handler = TestFinished;
            if (handler != null) handler(this, e);
        }

        protected virtual void RaiseTestingComplete()
        {
            EventHandler handler = TestingComplete;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void RaiseTestCancelled()
        {
            EventHandler handler = TestCancelled;
            if (handler != null) handler(this, EventArgs.Empty);
        }



        
        // Get the types of all the classes that we use for tests
        private static Type[] InitTestList()
        {
            Type[] xx = new Type[] {
                typeof(DetailsTest) ,
                typeof (ProgramFpgaTest),
                typeof (VerifyFirmwareTest),
                typeof(PcbIdTest) ,
                typeof(I2CAccessibilityTest) ,
                // clock source should be run before BankTest and TogglePins
                typeof(ClockSourceTest),
                typeof(BankVoltageADCTest),
                // TogglePins should be run before SoftGNDtest
                typeof(TogglePinsTest),
                typeof(PowerTest) ,
                typeof(SoftGNDTest) ,
                typeof(HighFrequencyTest) ,
                typeof(RtckTimeoutTest) ,
                typeof(LoopBackTest) ,
                typeof(ButtonTest),
                typeof(LEDTest) } ;

            return xx; 
        }



 
    }
}

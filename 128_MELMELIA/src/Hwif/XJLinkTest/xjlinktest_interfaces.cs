/*
 * Describes self-test items for XJLink hardware and a runner that executes them. Each item reports
 * whether it needs a loopback, needs the user, or suits a given link. The runner is started and
 * stopped by calls, reports through events and takes key presses.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Hwif.XJLinkTest
{
  public interface IXJLinkTestItem
  {
    string Name { get; }
    bool RequiresLoopback { get; }
    bool IsInteractive { get; }
    bool IsInternal { get; }

    bool SupportsXJLink(XJLink link);
  }

  public interface IXJLinkTestRunner
  {
    event EventHandler<OutputUpdateEventArgs> UpdateOutput;
    event EventHandler<OutputUpdateEventArgs> TestStarted;
    event EventHandler<TestFinishedEventArgs> TestFinished;
    event EventHandler TestingComplete;
    event EventHandler TestCancelled;

    IEnumerable<IXJLinkTestItem> Tests { get; }

    void StartRunTests(TestParams @params);
    void StopRunningTests();
    void SendKeyPress(char keyChar);
  }

  public enum XJLinkTestResult
  {
    /// <summary>
    /// Passed is 0, so a default-initialised result reads as Passed.
    /// </summary>
    Passed = 0,
    Failed = 1,
    Skipped = 2,
    Stopped = 3
  }
}

using System;
using MELMELIA.Common;

namespace MELMELIA.ConnectionTest
{
    /// <summary>Whether to do something: by default, ask, always or never.</summary>
    public enum ConditionalDecision : uint
    {
        Default = 0,
        Never = 1,
        Always = 2,
        PreferToAsk = 3,

        // Names other parts use for the values above
        False = Never,
        NO = Never,
    }

    /// <summary>The steps of a net test, as flags: each drives the nets from one state to another.</summary>
    [Flags]
    public enum NetTestStep
    {
        None = 0,
        /// <summary>Hi-Z to low.</summary>
        Step1 = 0x1,
        /// <summary>Low to high.</summary>
        Step2 = 0x2,
        /// <summary>High to low.</summary>
        Step3 = 0x4,
        /// <summary>Low to hi-Z.</summary>
        Step4 = 0x8,
        /// <summary>Hi-Z to high.</summary>
        Step5 = 0x10,
        /// <summary>High to hi-Z.</summary>
        Step6 = 0x20,
        All = Step1 | Step2 | Step3 | Step4 | Step5 | Step6,

        // Names other parts use for the values above
        Step1_HiZLow = Step1,
        Step2_LowHigh = Step2,
        Step3_HighLow = Step3,
        Step4_LowHiZ = Step4,
        Step5_HiZLow = Step5,
        Step6_HiZHigh = Step6,
    }
}

namespace MELMELIA.ConnectionTest.NetTest
{
    using System.Collections.Generic;
    using MELMELIA.Runtime.Output;

    /// <summary>One step of a net test: nets are driven from the first state to the second.</summary>
    public class Transition
    {
        public Transition(DriveValue firstState, DriveValue secondState, int stepNo)
        {
            FirstState = firstState;
            SecondState = secondState;
            StepNo = stepNo;
        }

        public DriveValue FirstState { get; }
        public DriveValue SecondState { get; }
        public int StepNo { get; }
        public bool Enabled { get; set; } = true;
    }

    /// <summary>An interactive net test: set up, run, stop; its output goes to the output handler.</summary>
    public interface INetTest : IDisposable
    {
        IOutputHandler OutputHandler { get; set; }
        void SetupAndRun();
        bool Run();
        void Stop();
    }

    /// <summary>A learn-connections test: the connections it found between pins, and the pins that broke the chain.</summary>
    public interface ILearnConnections
    {
        event EventHandler<CTProgressEventArgs> ProgressEvent;
        List<ConnectPinsDescriptor> GetConnectionsFound();
        List<Runtime.IActivePin> GetBreakingChainPins();
        string GetDebugOutput();
        bool Run();
    }
}

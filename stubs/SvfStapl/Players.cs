// Stand-in for the SVF and STAPL players: they hold the calls the XJEase runtime makes and play
// nothing; opening or running a file refuses with the player's own exception.
using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.IO;
using MELMELIA.Runtime.Output;

namespace MELMELIA.Svf
{
    public class SvfException : Exception
    {
        public SvfException(string message) : base(message) { }
    }

    public sealed class SvfEngine : IDisposable
    {
        public SvfEngine(IIoContext ioContext, HardwareHandle hwif)
        {
        }

        public IOutputHandler OutputHandler { get; set; }
        public string LastDevice { get; set; }
        public bool AutoSkew { get; set; }
        public bool ExecutionComplete { get; private set; }
        public FileLocation CurrentLocation { get; private set; } = FileLocation.Empty;

        public void Open(string filename) =>
            throw new SvfException($"{filename}: the SVF player is not in this build.");

        public void Run() => throw new SvfException("The SVF player is not in this build.");

        public void Abort()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace MELMELIA.Stapl
{
    public class StaplException : Exception
    {
        public StaplException(string message) : base(message) { }
    }

    public sealed class StaplEngine
    {
        public StaplEngine(IIoContext ioContext, string filename, HardwareHandle hwif)
        {
        }

        public List<string> InitList { get; set; }
        public bool AutoSkew { get; set; }
        public bool ResetOnCompletion { get; set; }
        public FileLocation Location { get; set; }
        public IOutputHandler OutputHandler { get; set; }
        public string LastDevice { get; set; }

        public int Run(string action) => throw new StaplException("The STAPL player is not in this build.");
    }
}

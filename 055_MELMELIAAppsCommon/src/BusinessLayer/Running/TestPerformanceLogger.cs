/*
 * Appends a CSV row of timing data when a test function finishes. The constructor caches the
 * project's net and logic-block counts and subscribes to the controller's FunctionFinished event.
 * The handler filters the event, builds a Record from the event, the environment, the version and
 * the chain parameters, and AppendRecord writes it under an exclusive file lock. I/O failures are
 * printed to the error output instead of propagating to the code that raised the event.
 */
using System;
using System.Linq;
using System.Text;
using CsvHelper.Configuration.Attributes;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Running
{
    internal class TestPerformanceLogger
    {
        private readonly string m_csvFile;
        private readonly ITestingController m_testingController;
        private readonly IProjectState m_projectState;

        /// <summary>
        /// Counted once here, so every row reports the circuit size as it was when the logger was
        /// created.
        /// </summary>
        private readonly int m_netCount;
        private readonly int m_logicBlockCount;

        public TestPerformanceLogger(string csvFile, ITestingController controller, IProjectState projectState)
        {
            m_csvFile = csvFile;
            m_testingController = controller;
            m_projectState = projectState;

            m_netCount = projectState.Preamble.NCCircuit.AllNets.Count();
            m_logicBlockCount = projectState.Preamble.NCCircuit.LogicBlocks.Count;

            controller.FunctionFinished += TestingController_FunctionFinished;
        }

        private void TestingController_FunctionFinished(object sender, FunctionFinishedEventArgs e)
        {
            var currentRuntime = m_testingController.CurrentRuntime;
            // Rows are written only for release builds with debugging off and a result of 0.
            if (currentRuntime.DebuggingConfig.Enabled || MelmeliaVersion.Configuration != BuildConfiguration.Release || e.Result != 0)
                return;

            DeviceFile deviceFile;
            // Device functions log their device file, ConnTest is skipped, other builtins log an
            // empty device file name, and any other function type is skipped.
            switch (e.Function.Function)
            {
                case DeviceTestFunction deviceFunction:
                    deviceFile = GetDeviceFile(deviceFunction);
                    break;
                // Must stay before the general BuiltinTestFunction case, because cases are tested
                // in order.
                case BuiltinTestFunction builtinFunction when builtinFunction.Function == BuiltinTestFunction.ConnTest.Function:
                    return;
                case BuiltinTestFunction _:
                    deviceFile = null;
                    break;
                default:
                    return;
            }
            var chainParams = currentRuntime.CurrentChainParameters;
            // A missing COMPUTERNAME or USERNAME variable is recorded as '?'.
            var record = new Record(DateTime.UtcNow,
                Environment.GetEnvironmentVariable("COMPUTERNAME") ?? "?",
                Environment.GetEnvironmentVariable("USERNAME") ?? "?",
                MelmeliaVersion.Current, MelmeliaVersion.Hash, MelmeliaVersion.Platform,
                m_projectState.ProjectName,
                deviceFile,
                e.Function.Function.Function,
                e.TimeTaken,
                m_netCount, m_logicBlockCount,
                chainParams.TckFrequency, chainParams.ChainLength
            );
            try
            {
                // An IOException from the append is caught here and reported with the file name,
                // so a failed write does not reach the event raiser.
                IoHelpers.WrapIoExceptions(() => AppendRecord(record));
            }
            catch (System.IO.IOException ex)
            {
                OutputSource.Error.WriteLine("Error writing to cvs file {0}: {1}", m_csvFile, ex.Message);
            }
        }

        private DeviceFile GetDeviceFile(DeviceTestFunction deviceFunction)
        {
            var project = m_projectState.Preamble;
            // If no test device has the same NCComponent, the row gets an empty device file name.
            var testDevice = project.TestDevices.FirstOrDefault(d => d.NCComponent == deviceFunction.Device.NCComponent);
            return testDevice?.DeviceFile;
        }

        private void AppendRecord(Record record)
        {
            // Waits up to 500 ms for exclusive access in append mode. A null stream is reported as
            // a lock failure and the row is dropped.
            using (var stream = IoHelpers.OpenFileExclusively(m_csvFile, TimeSpan.FromMilliseconds(500), System.IO.FileMode.Append, System.IO.FileAccess.Write))
            {
                if (stream == null)
                {
                    OutputSource.Error.WriteLine("Failed to open lock to write to {0}", m_csvFile);
                    return;
                }
                using (var writer = new System.IO.StreamWriter(stream, Encoding.UTF8))
                {
                    // Writes the record, ends the row and flushes before disposal. No header row
                    // is written here.
                    var csv = new CsvHelper.CsvWriter(writer, CsvConfig.Default);
                    csv.WriteRecord(record);
                    csv.NextRecord();
                    csv.Flush();
                }
            }
        }

        private class Record
        {
            public string Date { get; }
            public string Time { get; }

            public string MachineName { get; }
            public string UserName { get; }

            public string MelmeliaVersion { get; }
            public string GitHash { get; }
            public BuildPlatform Platform { get; }

            public string ProjectName { get; }
            public string DeviceFileName { get; }
            public string FunctionName { get; }

            public int TimeTaken { get; }

            public int NetCount { get; }
            public int LogicBlockCount { get; }

            public uint TckFrequency { get; }
            public int ChainLength { get; }

            public Record(DateTime timestamp, string machineName, string userName, Version melmeliaVersion, string gitHash, BuildPlatform platform,
                string projectName, DeviceFile deviceFile, string functionName, TimeSpan timeTaken, int netCount, int logicBlockCount,
                Frequency tckFrequency, int chainLength)
            {
                // Both parts come from the same UTC timestamp. FFFF drops trailing zeros, so a
                // fraction of .1200 prints as .12.
                Date = timestamp.ToString("yyyy-MM-dd");
                Time = timestamp.ToString("HH:mm:ss.FFFF");

                MachineName = machineName;
                UserName = userName;

                MelmeliaVersion = melmeliaVersion.ToString(4);
                GitHash = gitHash;
                Platform = platform;

                ProjectName = projectName;
                DeviceFileName = deviceFile == null ? "" : deviceFile.FileName;
                FunctionName = functionName;

                // Truncated to whole milliseconds, so 1234.9 ms is stored as 1234.
                TimeTaken = (int)timeTaken.TotalMilliseconds;

                NetCount = netCount;
                LogicBlockCount = logicBlockCount;

                TckFrequency = tckFrequency.ToHz();
                ChainLength = chainLength;
            }
        }
    }
}

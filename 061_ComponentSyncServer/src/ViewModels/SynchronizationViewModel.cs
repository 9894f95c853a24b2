using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using ComponentSync.Core;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Execution;
using ComponentSync.Server.Utility;

namespace ComponentSync.Server.ViewModels
{
    /// <summary>
    /// Runs a synchronization of the configuration now, showing its progress; the run's log is
    /// written where the executor writes its logs, named after the configuration.
    /// </summary>
    public class SynchronizationViewModel : NotifyPropertyChangedBase
    {
        private readonly SynchronizationConfiguration configuration;
        private readonly string configurationName;
        private string status = string.Empty;
        private bool isRunning;
        private bool isCancelRequested;

        public SynchronizationViewModel(SynchronizationConfiguration configuration, string configurationName)
        {
            this.configuration = configuration;
            this.configurationName = configurationName;
            StartCommand = new AsyncCommand(Run, () => !IsRunning);
            CancelCommand = new SimpleCommand(() => isCancelRequested = true, () => IsRunning);
        }

        public ICommand StartCommand { get; }

        public ICommand CancelCommand { get; }

        public string Status
        {
            get { return status; }
            private set { Set(ref status, value); }
        }

        public bool IsRunning
        {
            get { return isRunning; }
            private set { Set(ref isRunning, value); }
        }

        public SynchronizationResult Result { get; private set; }

        public string LogFilePath { get; private set; }

        private async Task Run()
        {
            IsRunning = true;
            isCancelRequested = false;
            var tempDirectory = Path.Combine(Path.GetTempPath(), "ComponentSync", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tempDirectory);
            LogFilePath = ComponentSync.Core.Utility.GenerateExecutionLogFilePath(configurationName);
            try
            {
                var executor = SynchronizationExecutorFactory.CreateExecutor(configuration, tempDirectory);
                executor.Progress += (s, e) =>
                {
                    Status = e.Status;
                    e.Cancel = isCancelRequested;
                    if (isCancelRequested)
                    {
                        executor.CancellationTokenSourceIfSupported?.Cancel();
                    }
                };
                using (new SynchronizationExecutionLogging(executor.NLogLoggerName, LogFilePath))
                {
                    Result = await Task.Run(() => executor.Execute());
                }
                Status = Result.ErrorsOccured ? "Synchronization finished with errors." : "Synchronization finished.";
            }
            catch (Exception e)
            {
                Result = SynchronizationResult.WithErrors;
                Status = e.Message;
            }
            finally
            {
                IsRunning = false;
                Directory.Delete(tempDirectory, true);
            }
        }
    }
}

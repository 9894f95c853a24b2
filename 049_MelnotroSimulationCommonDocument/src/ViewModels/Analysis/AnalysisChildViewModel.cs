/*
 * Base class for one analysis panel. It tracks whether an analysis is running (IsAnalysis),
 * whether the panel is active, and whether running is allowed. RunAnalysisCommand and
 * StopAnalysisCommand call virtual methods that derived view models override. Setting IsActive to
 * true raises AnalysisActivated with this instance.
 */
using System;
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class AnalysisChildViewModel : NotifyPropertyChangedBase
    {
        #region Fields

        private ICommand runAnalysisCommand;
        private ICommand stopAnalysisCommand;

        private bool isAnalysis;
        private bool isActive;
        private bool canRunAnalysis;

        #endregion


        #region Events

        /// <summary>
        /// Both the sender and the event argument are the view model that became active.
        /// </summary>
        public event EventHandler<AnalysisChildViewModel> AnalysisActivated; 

        #endregion


        #region Properties

        public bool IsAnalysis
        {
            get { return isAnalysis; }
            set { Set(ref isAnalysis, value); }
        }


        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // OnActiveAnalysisChanged is passed to SetAndRun and raises the event only when
                // the new value is true.
                SetAndRun(ref isActive, value, OnActiveAnalysisChanged);
            }
        }


        public bool CanRunAnalysis
        {
            get { return canRunAnalysis; }
            set { Set(ref canRunAnalysis, value); }
        }

        #endregion


        #region Commands

        public ICommand RunAnalysisCommand
            => runAnalysisCommand ?? (runAnalysisCommand = new SimpleCommand(RunAnalysisImpl));

        /// <summary>
        /// IsAnalysis is true only while the synchronous RunAnalysis call runs, and the finally
        /// block clears it even if that call throws.
        /// </summary>
        private void RunAnalysisImpl()
        {
            IsAnalysis = true;

            try
            {
                RunAnalysis();
            }
            finally
            {
                IsAnalysis = false;
            }
        }

        /// <summary>
        /// Does nothing by default; derived view models override it to start their analysis.
        /// </summary>
        protected virtual void RunAnalysis()
        {
            
        }

        public ICommand StopAnalysisCommand =>
            stopAnalysisCommand ?? (stopAnalysisCommand = new SimpleCommand(StopAnalysis));

        /// <summary>
        /// The base stop only clears IsAnalysis. Overrides stop the real analysis first and then
        /// call this.
        /// </summary>
        protected virtual void StopAnalysis()
        {
            IsAnalysis = false;
        }

        #endregion


        #region Helpers

        void OnActiveAnalysisChanged()
        {
            if (isActive)
            {
               AnalysisActivated?.Invoke(this,this);
            }
        }

        #endregion
    }
}

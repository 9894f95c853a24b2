/*
 * Edits operation point analysis settings and how its results are shown on the schematic. Sources
 * and Nodes are copied from the model once into observable lists, and the two pole-zero choice
 * lists pair enum values with display text. The three display toggles share one flags value on the
 * model: each sets or clears only its own bit, then sends the whole combined value to the
 * repository. The other properties write through to the model and notify. Running stops any
 * current analysis before the operation point run starts.
 */
using System.Collections.Generic;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.OperationPoint;
using Melnotro.Simulation.Common.DocumentViews.Repositories;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class OperationPointViewModel : AnalysisChildViewModel
    {
        private readonly OperationPoint model;
        private readonly IRepository repository;
        private readonly SimulationModel simulationModel;

        public OperationPointViewModel(OperationPoint model, SimulationModel simulationModel, IRepository repository)
        {
            this.model = model;
            this.simulationModel = simulationModel;
            this.repository = repository;

            // Copied once. CurrentSource and CurrentRefNode are stored in the model separately and
            // are not checked against these lists.
            Sources = new ObservableCollectionEx<string>();
            Sources.AddRangeSuppressChangeEvents(model.Sources);

            Nodes = new ObservableCollectionEx<string>();
            Nodes.AddRangeSuppressChangeEvents(model.Nodes);

            AnalysisTypes = new ObservableCollectionEx<KeyValuePair<string, OperationPointPoleZeroAnalysisType>>();
            // Filled inside a suppress block, so no change event is raised per added item.
            using (AnalysisTypes.DeclareSuppressChangeEventsBlock())
            {
                foreach (OperationPointPoleZeroAnalysisType item in EnumHelper<OperationPointPoleZeroAnalysisType>.GetValues(OperationPointPoleZeroAnalysisType.P))
                {
                    AnalysisTypes.Add(new KeyValuePair<string, OperationPointPoleZeroAnalysisType>(EnumHelper.GetDisplayValue(item), item));
                }
            }

            TransferFunctionTypes = new ObservableCollectionEx<KeyValuePair<string, OperationPointPoleZeroTransferFunctionType>>();
            using (TransferFunctionTypes.DeclareSuppressChangeEventsBlock())
            {
                foreach (OperationPointPoleZeroTransferFunctionType item in EnumHelper<OperationPointPoleZeroTransferFunctionType>.GetValues(OperationPointPoleZeroTransferFunctionType.Vol))
                {
                    TransferFunctionTypes.Add(new KeyValuePair<string, OperationPointPoleZeroTransferFunctionType>(EnumHelper.GetDisplayValue(item), item));
                }                
            }
        }

        /// <summary>
        /// True when the Voltage bit is set, whatever the other bits hold. Setting true ORs the bit
        /// in, and false ANDs with its complement; for example, with Voltage and Current set,
        /// clearing Voltage leaves only Current.
        /// </summary>
        public bool IsVoltageModeDisplay
        {
            get
            {
                return (model.DisplayType & OperationPointDisplayType.Voltage) != 0;
            }
            set
            {
                if (value)
                {
                    model.DisplayType |= OperationPointDisplayType.Voltage;
                }
                else
                {
                    model.DisplayType &= ~OperationPointDisplayType.Voltage;
                }

                // The repository gets the whole combined flags value, so what it shows reflects
                // all three toggles, not just this one.
                UpdateDisplayOnSchematicData();
                OnPropertyChanged(nameof(IsVoltageModeDisplay));
            }
        }

        /// <summary>
        /// Same bit handling as the voltage toggle, on the Power flag. Assigning the value it
        /// already has leaves the bits unchanged but still calls the repository and notifies.
        /// </summary>
        public bool IsPowerModeDisplay
        {
            get
            {
                return (model.DisplayType & OperationPointDisplayType.Power) != 0;
            }
            set
            {
                if (value)
                {
                    model.DisplayType |= OperationPointDisplayType.Power;
                }
                else
                {
                    model.DisplayType &= ~OperationPointDisplayType.Power;
                }

                UpdateDisplayOnSchematicData();
                OnPropertyChanged(nameof(IsPowerModeDisplay));
            }
        }

        public bool IsCurrentModeDisplay
        {
            get
            {
                return (model.DisplayType & OperationPointDisplayType.Current) != 0;
            }
            set
            {
                if (value)
                {
                    model.DisplayType |= OperationPointDisplayType.Current;
                }
                else
                {
                    model.DisplayType &= ~OperationPointDisplayType.Current;
                }

                UpdateDisplayOnSchematicData();
                OnPropertyChanged(nameof(IsCurrentModeDisplay));
            }
        }

        /// <summary>
        /// Public, so callers can push the current display flags to the repository without changing
        /// them.
        /// </summary>
        public void UpdateDisplayOnSchematicData()
        {
            repository.SetOpDisplayMode(model.DisplayType);
        }

        /// <summary>
        /// Unlike the display toggles, this and the pole-zero and transfer-function properties
        /// below only update the model. They reach the repository through the model passed to
        /// RunOperationPointAnalysis.
        /// </summary>
        public bool TransferFunction
        {
            get { return model.TransferFunction; }
            set 
            {
                model.TransferFunction = value;
                OnPropertyChanged(nameof(TransferFunction));
            }
        }
        public ObservableCollectionEx<string> Sources { get; }
        public string CurrentSource
        {
            get { return model.Source; }
            set 
            {
                model.Source = value;
                OnPropertyChanged(nameof(CurrentSource));
            }
        }
        public ObservableCollectionEx<string> Nodes { get; }
        public string CurrentRefNode
        {
            get { return model.RefNode; }
            set
            {
                model.RefNode = value;
                OnPropertyChanged(nameof(CurrentRefNode));
            }
        }

        public bool PoleZeroAnalysis
        {
            get { return model.PoleZeroAnalysis; }
            set
            {
                model.PoleZeroAnalysis = value;
                OnPropertyChanged(nameof(PoleZeroAnalysis));
            }
        }
        public string CurrentInput
        {
            get { return model.Input; }
            set
            {
                model.Input = value;
                OnPropertyChanged(nameof(CurrentInput));
            }
        }
        public string CurrentOutput
        {
            get { return model.Output; }
            set
            {
                model.Output = value;
                OnPropertyChanged(nameof(CurrentOutput));
            }
        }
        public string CurrentInputRef
        {
            get { return model.InputRef; }
            set
            {
                model.InputRef = value;
                OnPropertyChanged(nameof(CurrentInputRef));
            }
        }
        public string CurrentOutputRef
        {
            get { return model.OutputRef; }
            set
            {
                model.OutputRef = value;
                OnPropertyChanged(nameof(CurrentOutputRef));
            }
        }
        public ObservableCollectionEx<KeyValuePair<string, OperationPointPoleZeroAnalysisType>> AnalysisTypes { get; }
        public OperationPointPoleZeroAnalysisType CurrentAnalysisType
        {
            get { return model.AnalysisType; }
            set
            {
                model.AnalysisType = value;
                OnPropertyChanged(nameof(CurrentAnalysisType));
            }
        }
        public ObservableCollectionEx<KeyValuePair<string, OperationPointPoleZeroTransferFunctionType>> TransferFunctionTypes { get; }
        public OperationPointPoleZeroTransferFunctionType CurrentTransferFunctionType
        {
            get { return model.TransferFunctionType; }
            set 
            {
                model.TransferFunctionType = value;
                OnPropertyChanged(nameof(CurrentTransferFunctionType));
            }
        }

        /// <summary>
        /// Stops any running analysis before the operation point run starts, the same order
        /// DCSweepViewModel uses.
        /// </summary>
        protected override void RunAnalysis()
        {
            repository.StopCurrentAnalysis();
            repository.RunOperationPointAnalysis(model, simulationModel);
        }

        protected override void StopAnalysis()
        {
            // Остановка виуального отображения происходит в первую очередь
            repository.StopCurrentAnalysis();
            base.StopAnalysis();
        }
    }
}

/*
 * Wraps a SweepParameter model so a view can edit its sweep type and value list, and derives two
 * display hints from the type. The constructor fills a selector list of display-name and enum
 * pairs, then computes the initial step caption and From/To visibility. Setting Type writes
 * through to the model and recomputes both hints, so views bound to them refresh with the type.
 * Values writes straight through to the model.
 */
using System.Collections.Generic;
using Melnotro.Simulation.Common.DocumentViews.Helpers;
using Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings;
using Melnotro.Controls.Wpf;
using Melnotro.Simulation.Common.DocumentViews.Properties;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Analysis
{
    public class SweepParameterViewModel : SweepParameterViewModelBase
    {
        private string stepCaption;
        private bool showFromTo;

        public SweepParameterViewModel(SweepParameter model, List<string> availableParameters) : base(model, availableParameters)
        {
            // The sweep types are added inside a suppress-change-events block, so the selector
            // list is filled without one notification per added item.
            AnalysisTypes = new ObservableCollectionEx<KeyValuePair<string, SweepType>>();
            using (AnalysisTypes.DeclareSuppressChangeEventsBlock())
            {
                foreach (var sweepType in EnumHelper<SweepType>.GetValues(SweepType.Linear))
                {
                    AnalysisTypes.Add(new KeyValuePair<string, SweepType>(EnumHelper.GetDisplayValue(sweepType), sweepType));
                }
            }

            StepCaption = GetStepCaption(Type);
            // This assigns the field rather than the property, so no ShowFromTo change
            // notification is raised during construction, unlike the StepCaption assignment above.
            showFromTo = GetShowFromTo(Type);
        }

        /// <summary>
        /// Type and Values read and write through this cast, so they depend on the base model being
        /// a SweepParameter.
        /// </summary>
        public SweepParameter Source => Model as SweepParameter;

        public string StepCaption
        {
            get { return stepCaption; }
            set
            {
                stepCaption = value;
                OnPropertyChanged(nameof(StepCaption));
            }
        }

        public bool ShowFromTo
        {
            get { return showFromTo; }
            set
            {
                showFromTo = value;
                OnPropertyChanged(nameof(ShowFromTo));
            }
        }

        public SweepType Type
        {
            get { return Source.Type; }
            set
            {
                Source.Type = value;
                // The model is updated first, then both derived hints are recomputed from the new
                // value, and Type's own notification comes last.
                StepCaption = GetStepCaption(value);
                ShowFromTo = GetShowFromTo(value);
                OnPropertyChanged(nameof(Type));
            }
        }

        public string Values
        {
            get { return Source.Values; }
            set
            {
                Source.Values = value;
                OnPropertyChanged(nameof(Values));
            }
        }

        public ObservableCollectionEx<KeyValuePair<string, SweepType>> AnalysisTypes { get; }

        /// <summary>
        /// Decade and Octave sweeps each get their own caption, and every other type, List
        /// included, falls back to the plain step caption.
        /// </summary>
        private string GetStepCaption(SweepType sweepType)
        {
            switch (sweepType)
            {
                case SweepType.Decade:
                    return Resources.AnalysisStep_Settings_SweepParameter_Points_Dec;
                case SweepType.Octave:
                    return Resources.AnalysisStep_Settings_SweepParameter_Points_Oct;
                default:
                    return Resources.AnalysisStep_Settings_SweepParameter_Step;
            }
        }

        /// <summary>
        /// From/To is shown for every sweep type except List.
        /// </summary>
        private bool GetShowFromTo(SweepType sweepType) => sweepType != SweepType.List;
    }
}

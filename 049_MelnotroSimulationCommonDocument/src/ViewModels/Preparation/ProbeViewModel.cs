/*
 * Presents one probe, or a VD positive probe merged with its VD negative partner, as a single row.
 * Create rejects VD negative probes. For a VD positive probe, it searches the preparation model
 * for another probe with the same Id, ignoring case, that is VD negative, and keeps that probe as
 * the partner. The Used and Color setters write to both probes so a pair stays in step, while Used
 * and Valid combine both probes when read. The commands navigate to the probes or open the
 * properties panel with them selected.
 */
using System;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using System.Windows.Input;
using Melnotro.Simulation.Common.DocumentViews.Models.Preparation;
using DXP;
using Melnotro.Simulation.Common.DocumentViews.Repositories;
using RT_ClientServerInterface;
using SimpleCommand = Melnotro.Controls.Wpf.SimpleCommand;

namespace Melnotro.Simulation.Common.DocumentViews.ViewModels.Preparation
{
    public class ProbeViewModel : NotifyPropertyChangedBase
    {
        private readonly ProbeSource model;
        private readonly ProbeSource pairedProbeModel;
        private readonly IRepository repository;

        /// <summary>
        /// The constructor is private, so instances come only from Create, which enforces the
        /// pairing rules.
        /// </summary>
        private ProbeViewModel(ProbeSource model, ProbeSource pairedProbeModel, IRepository repository)
        {
            this.model = model;
            this.pairedProbeModel = pairedProbeModel;
            this.repository = repository;
        }

        /// <summary>
        /// Returns null for a VD negative probe, so callers must filter nulls. Such a probe appears
        /// only as the partner of its VD positive probe.
        /// </summary>
        public static ProbeViewModel Create(ProbeSource probeSource, PreparationModel preparationModel, IRepository repository)
        {
            if (probeSource.IsVdNegProbe)
            {
                return null;
            }

            var pairedProbeModel = GetPairedVdNegProbe(probeSource, preparationModel);
            return new ProbeViewModel(probeSource, pairedProbeModel, repository);
        }

        /// <summary>
        /// A partner is returned only when the source is VD positive and the matching probe is VD
        /// negative. In every other case the row is unpaired.
        /// </summary>
        private static ProbeSource GetPairedVdNegProbe(ProbeSource probeSource, PreparationModel preparationModel)
        {
            if (!probeSource.IsVdPosProbe)
            {
                return null;
            }
            var pairedProbe = GetPairedProbe(probeSource, preparationModel);
            if (pairedProbe == null || !pairedProbe.IsVdNegProbe)
            {
                return null;
            }
            return pairedProbe;   
        }

        private static ProbeSource GetPairedProbe(ProbeSource probeSource, PreparationModel preparationModel)
        {
            // A null or empty Id never matches anything, so such a probe stays unpaired.
            var probeId = probeSource.Id;
            if (string.IsNullOrEmpty(probeId))
            {
                return null;
            }
            foreach (var probe in preparationModel.Probes)
            {
                // ReferenceEquals skips the probe itself, and the first other probe with an equal
                // Id, ignoring case, is taken.
                if (!ReferenceEquals(probe, probeSource) && string.Equals(probe.Id, probeId, StringComparison.OrdinalIgnoreCase))
                {
                    return probe;
                }
            }

            return null;
        }

        public bool Used
        {
            // A pair counts as used only when both probes are used. For example, if the model
            // probe is used and the partner is not, the pair reads as false, and setting it writes
            // the same value to both.
            get
            {
                if (pairedProbeModel != null)
                {
                    return model.Used && pairedProbeModel.Used;
                }

                return model.Used;
            }
            set
            {
                model.Used = value;
                if (pairedProbeModel != null)
                {
                    pairedProbeModel.Used = value;
                }

                OnPropertyChanged(nameof(Used));
            }
        }

        public string Name
        {
            get
            {
                if (pairedProbeModel == null)
                {
                    return model.Name;
                }

                var name1 = GetVdProbeName(model);
                var name2 = GetVdProbeName(pairedProbeModel);

                // A paired row is named from both probes' VD names, joined with " - ".
                return $"{name1} - {name2}";
            }
        }

        public string Value => model.Value;

        public uint Color
        {
            // The getter reads only the first probe. The setter writes to both probes, so they
            // agree after any change made through this row.
            get { return model.Color; }
            set
            {
                model.Color = value;
                if (pairedProbeModel != null)
                {
                    pairedProbeModel.Color = value;
                }

                OnPropertyChanged(nameof(Color));
            }
        }

        public bool Valid
        {
            get
            {
                if (pairedProbeModel == null)
                {
                    return IsProbeValid(model);
                }

                return IsProbeValid(model) && IsProbeValid(pairedProbeModel);
            }
        }

        public ProbeSource Probe1 => model;

        public ProbeSource Probe2 => pairedProbeModel;

        /// <summary>
        /// A custom name always wins. Otherwise the generated name is used, and for a valid probe
        /// its first two characters are dropped, so a generated "VDOUT" becomes "OUT".
        /// </summary>
        private string GetVdProbeName(ProbeSource probeSource)
        {
            var customName = probeSource.CustomName;
            var generatedName = probeSource.GeneratedName;
            if (string.IsNullOrEmpty(customName))
            {
                // if VD_POS probe is valid - remove VD prefix
                if (!IsProbeValid(probeSource))
                {
                    return generatedName;
                }

                return generatedName?.Substring(2);
            }

            return customName;
        }

        /// <summary>
        /// A probe is invalid only when its generated name equals "Empty Probe" ignoring case. A
        /// null generated name therefore counts as valid.
        /// </summary>
        private bool IsProbeValid(ProbeSource probeSource)
        {
            return !string.Equals(probeSource.GeneratedName, "Empty Probe", StringComparison.OrdinalIgnoreCase);
        }

        private ICommand selectProbeCommand;

        public ICommand SelectProbeCommand =>
            selectProbeCommand ?? (selectProbeCommand = new SimpleCommand(SelectProbe));

        private void SelectProbe()
        {
            // The document is taken from the first probe. For an unpaired row the second object
            // passed is null.
            repository.NavigateToObjectList(Probe1.Probe?.GetDocument(), Probe1?.Probe, Probe2?.Probe);
        }

        private ICommand showPropertiesCommand;

        public ICommand ShowPropertiesCommand =>
            showPropertiesCommand ?? (showPropertiesCommand = new SimpleCommand(ShowProperties));

        /// <summary>
        /// Both probes are selected before the properties panel command is sent and deselected
        /// afterwards, so the panel opens on them. The selection does not persist after the call.
        /// </summary>
        private void ShowProperties()
        {
            Probe1.Probe?.SetState_Selection(true);
            Probe2?.Probe?.SetState_Selection(true);
            var command = "InteractiveProperties:DisplayInteractivePropertiesPanel";
            var arg = "Action=Show|SetFocus=True|Mode=Dialog";
            var document = GlobalVars.Client?.GetCurrentView();
            Utils.MessageRouterSendCommandToModule(command, arg, document);
            Probe1.Probe?.SetState_Selection(false);
            Probe2?.Probe?.SetState_Selection(false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Csv;
using Melnotro.Edp.Interfaces.ComponentService;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.Model;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.PinMappers;
using FPGA.PinMapper.PinReport;
using FPGA.PinMapper.ViewModel.SyncStatusSetters;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.ViewModel
{
    /// <summary>
    /// One component in the pin mapper: its parts and pin rows, and the pin report matched to them.
    /// Rows are the component's pins plus one row for each report record that matched no pin.
    /// </summary>
    public class ComponentViewModel : ViewModelBase
    {
        private readonly PinMapperViewModel owner;
        private readonly List<PinRecordViewModel> boardPins = new List<PinRecordViewModel>();
        private readonly List<PinRecordViewModel> pins = new List<PinRecordViewModel>();
        private PinTable externalPinData;
        private string pinReportFile;
        private FootprintViewModel selectedFootprint;

        public ComponentViewModel(Component component, IComponentService componentService, PinMapperViewModel owner)
        {
            Component = component;
            ComponentService = componentService;
            this.owner = owner;
            Parts = component.Parts.Select(part => new PartViewModel(part, this)).ToArray();
            foreach (var part in Parts)
            {
                boardPins.AddRange(part.Pins);
            }
            pins.AddRange(boardPins);
            Footprints = component.Footprints.Select(footprint => new FootprintViewModel(footprint)).ToArray();
            pinReportFile = component.PinReportFile;
            PinReportFileKind = component.PinReportFileKind;
            VisiblePins.AddRange(pins);
        }

        public Component Component { get; }

        public IComponentService ComponentService { get; }

        public string Caption => Component.Caption;

        public PartViewModel[] Parts { get; }

        public IEnumerable<PinRecordViewModel> Pins => pins;

        /// <summary>
        /// The rows the table shows (after its filters); "All" context commands act on these.
        /// </summary>
        public ObservableCollectionEx<PinRecordViewModel> VisiblePins { get; } = new ObservableCollectionEx<PinRecordViewModel>();

        public ObservableCollectionEx<PinRecordViewModel> SelectedPins { get; } = new ObservableCollectionEx<PinRecordViewModel>();

        public FootprintViewModel[] Footprints { get; }

        public FootprintViewModel SelectedFootprint
        {
            get { return selectedFootprint; }
            set
            {
                if (selectedFootprint == value) return;
                selectedFootprint = value;
                RaisePropertyChanged(nameof(SelectedFootprint));
            }
        }

        /// <summary>
        /// Keeps a footprint already chosen; otherwise takes the current one, else the first.
        /// </summary>
        public void SetSelectedFootprintByDefault()
        {
            if (SelectedFootprint != null) return;
            SelectedFootprint = Footprints.FirstOrDefault(f => f.Footprint.IsCurrent) ?? Footprints.FirstOrDefault();
        }

        public string PinReportFile
        {
            get { return pinReportFile; }
            private set
            {
                if (pinReportFile == value) return;
                pinReportFile = value;
                Component.PinReportFile = value;
                RaisePropertyChanged(nameof(PinReportFile));
            }
        }

        public TPinReportFileKind PinReportFileKind { get; private set; }

        public PinTable ExternalPinData => externalPinData;

        /// <summary>
        /// Reads the report (its kind found from its columns when not given), matches its records
        /// to the pins and sets the sync statuses. A report that cannot be read is reported and
        /// leaves the loaded data as it was.
        /// </summary>
        public bool SetPinReportFile(string fileName, TPinReportFileKind fileKind, SyncStatusSetterConfig config = null)
        {
            PinTable pinTable;
            try
            {
                var reader = new CsvReader(fileName);
                CsvFileConsts.Init(reader);
                pinTable = PinTableFactory.CreatePinTable(reader.ToDataTable(), fileKind);
            }
            catch (Exception e)
            {
                Messages.ShowError(e.Message);
                return false;
            }
            if (pinTable == null) return false;

            pinTable.SetAbsolutePinReportFileName(fileName);
            PinReportFileKind = pinTable.PinReportFileKind;
            Component.PinReportFileKind = pinTable.PinReportFileKind;
            PinReportFile = fileName;
            SetExternalPinData(pinTable, config ?? new SyncStatusSetterConfig());
            return true;
        }

        /// <summary>
        /// Pairs the records with the pins, first by equal names, then the closest names; records
        /// left over get rows of their own. Null data unlinks the component.
        /// </summary>
        public void SetExternalPinData(PinTable data, SyncStatusSetterConfig config)
        {
            externalPinData = data;
            pins.Clear();
            pins.AddRange(boardPins);
            foreach (var pin in boardPins)
            {
                pin.ExternalData = null;
            }

            if (data != null)
            {
                var map = new PinMap();
                new PinMapperPlain().Run(boardPins, data, map);
                new PinMapperLevenshtein().Run(boardPins, data, map);
                foreach (var pin in boardPins)
                {
                    pin.ExternalData = map.GetPairFor(pin);
                }
                foreach (var record in data.Records.Where(r => map.GetPairFor(r) == null))
                {
                    pins.Add(new PinRecordViewModel(null, null, this) { ExternalData = record });
                }
            }

            VisiblePins.ReplaceAllSuppressChangeEvents(pins);
            SelectedPins.Clear();
            SyncStatusSetter.SetComponentStatus(this, config);
            RaisePropertyChanged(nameof(ExternalPinData));
        }
    }

    public class PartViewModel : ViewModelBase
    {
        private bool hasDiffs;

        public PartViewModel(Part part, ComponentViewModel componentViewModel)
        {
            Part = part;
            ComponentViewModel = componentViewModel;
            Pins = part.Pins.Select(pin => new PinRecordViewModel(pin, this, componentViewModel)).ToArray();
        }

        public Part Part { get; }

        public ComponentViewModel ComponentViewModel { get; }

        public PinRecordViewModel[] Pins { get; }

        public string Caption => Part.Caption;

        /// <summary>
        /// Whether a pin of the part differs from the report; set by the sync status setters.
        /// </summary>
        public bool HasDiffs
        {
            get { return hasDiffs; }
            set
            {
                if (hasDiffs == value) return;
                hasDiffs = value;
                RaisePropertyChanged(nameof(HasDiffs));
            }
        }
    }

    public class FootprintViewModel : ViewModelBase
    {
        public FootprintViewModel(FootprintInfo footprint)
        {
            Footprint = footprint;
        }

        public FootprintInfo Footprint { get; }

        public string Caption => Footprint.Name;
    }
}

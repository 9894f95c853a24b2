/*
 * Holds the view options for a PCB library panel: mask, select and zoom controls, which primitive
 * kinds are shown, and layout ratios for the grid and expanders. Only the update-menu visibility
 * raises its own change notice. The other properties change silently until Update is called. A PCB
 * server module is required at construction, and null throws.
 */
namespace Melnotro.PCBLIB.DocumentViews.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using Melnotro.Dxp.Classes.Wpf;
    using Melnotro.Controls.Wpf;

    using xPCBTypes;


    public class PcbLibraryOptions : NotifyPropertyChangedBase
    {
        private readonly PCBInterfaces.IPCBServerModule server;

        private Visibility isUpdateSingleMenuVisible;

        public PcbLibraryOptions(PCBInterfaces.IPCBServerModule server)
        {
            if (server == null)
            {
                throw new ArgumentNullException(nameof(server));
            }

            this.server = server;
        }

        public Visibility IsUpdateSingleMenuVisible
        {
            get => this.isUpdateSingleMenuVisible;

            set
            {
                // The notice is raised only on a real change, so setting the same visibility again
                // does not trigger bindings.
                if (value != this.isUpdateSingleMenuVisible)
                {
                    this.isUpdateSingleMenuVisible = value;
                    this.OnPropertyChanged(nameof(this.IsUpdateSingleMenuVisible));
                }
            }
        }

        public TNormalMaskDimKind MaskControl { get; set; }

        /// <summary>
        /// Lists every TNormalMaskDimKind value as the mask choices, built once per instance.
        /// </summary>
        public List<TNormalMaskDimKind> MaskKinds { get; }
            = ((TNormalMaskDimKind[])Enum.GetValues(typeof(TNormalMaskDimKind))).ToList();

        public bool SelectControl { get; set; }

        public bool ZoomControl { get; set; }

        public bool ClearExisting { get; set; }

        public bool ShowPads { get; set; }

        public bool ShowVias { get; set; }

        public bool ShowTracks { get; set; }

        public bool ShowArcs { get; set; }

        public bool ShowRegions { get; set; }

        public bool ShowComponentBodies { get; set; }

        public bool ShowFills { get; set; }

        public bool ShowStrings { get; set; }

        public double ComponentGridHeightRatio { get; set; }

        public double PrimitivesExpanderHeightRatio { get; set; }

        public double OtherExpanderHeightRatio { get; set; }

        /// <summary>
        /// An empty property name tells WPF bindings that all properties changed, so every bound
        /// value is read again.
        /// </summary>
        public void Update()
        {
            this.OnPropertyChanged(string.Empty);
        }
    }
}

namespace Melnotro.SimData.DocumentViews.Model {
    using Melnotro.Dxp.Classes.Wpf;
    using Melnotro.Controls.Wpf;

    /// <summary>
    /// Class for individual waves coming from the simulator.
    /// It keeps track of the number of cycles to maintain a reference between 
    /// the y-axis scale and the cycles of the wave to be used when dragging or zooming.
    /// </summary>
    internal class Wave : NotifyPropertyChangedBase {
        #region Private fields
        /// <summary>
        /// Wave as seen by the plot; every setter raises a change notification so bound views
        /// update.
        /// </summary>
        private string name;
        /// <summary>
        /// Starts at one cycle so the y-axis scale has a reference before the simulator sets it.
        /// </summary>
        private int numberOfCycles = 1;
        /// <summary>
        /// Default sample density per cycle; a new value notifies bindings like any other property.
        /// </summary>
        private int pointsPerCycle = 1000;
        #endregion

        #region Public properties
        public string Name {
            get { return this.name; }
            set { Set(ref this.name, value); }
        }

        public int NumberOfCycles {
            get { return this.numberOfCycles; }
            set { Set(ref this.numberOfCycles, value); }
        }

        public int PointsPerCycle {
            get { return this.pointsPerCycle; }
            set { Set(ref this.pointsPerCycle, value); }
        }
        #endregion
    }
}

/*
 * Observable holders for the splitter positions of several main views. The drill spans, via spans
 * and impedance classes each keep two nullable positions, and the stackup class keeps one. Every
 * setter goes through SetAndNotify, so bound views hear about changes.
 */
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.UI.Settings
{
    public class DrillSpansMainViewSettings : ObservableObject
    {
        /// <summary>
        /// Both positions start as null until they are set.
        /// </summary>
        private double? splitter1Position;
        private double? splitter2Position;

        public double? Splitter1Position
        {
            get { return splitter1Position; }
            // Passing the name through nameof keeps the notified name in step with the property if
            // it is renamed. The via spans and impedance classes repeat this same pattern.
            set { SetAndNotify(ref splitter1Position, value, nameof(Splitter1Position)); }
        }

        public double? Splitter2Position
        {
            get { return splitter2Position; }
            set { SetAndNotify(ref splitter2Position, value, nameof(Splitter2Position)); }
        }
    }

    public class ViaSpansMainViewSettings : ObservableObject
    {
        private double? splitter1Position;
        private double? splitter2Position;

        public double? Splitter1Position
        {
            get { return splitter1Position; }
            set { SetAndNotify(ref splitter1Position, value, nameof(Splitter1Position)); }
        }

        public double? Splitter2Position
        {
            get { return splitter2Position; }
            set { SetAndNotify(ref splitter2Position, value, nameof(Splitter2Position)); }
        }
    }

    public class ImpedanceMainViewSettings : ObservableObject
    {
        private double? splitter1Position;
        private double? splitter2Position;

        public double? Splitter1Position
        {
            get { return splitter1Position; }
            set { SetAndNotify(ref splitter1Position, value, nameof(Splitter1Position)); }
        }

        public double? Splitter2Position
        {
            get { return splitter2Position; }
            set { SetAndNotify(ref splitter2Position, value, nameof(Splitter2Position)); }
        }
    }

    public class StackupMainViewSettings : ObservableObject
    {
        private double? splitterPosition;

        public double? SplitterPosition
        {
            get { return splitterPosition; }
            // The single splitter position follows the same notify-on-set pattern as the
            // two-splitter classes above.
            set { SetAndNotify(ref splitterPosition, value, nameof(SplitterPosition)); }
        }
    }
}

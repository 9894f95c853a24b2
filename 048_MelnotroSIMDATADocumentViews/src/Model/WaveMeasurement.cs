/*
 * A measurement tagged with a fixed WaveMeasurementType that can be blanked through
 * ClearMeasurements.
 */
namespace Melnotro.SimData.DocumentViews.Model {
	using Common;

	internal class WaveMeasurement : Measurement {
		public WaveMeasurement(Common.WaveMeasurementType type, string name) : base(name) {
			this.Type = type;
		}

		public Common.WaveMeasurementType Type { get; }

		/// <summary>
		/// These overrides only change the attributes: Value takes position 1 and X position 2, the
		/// reverse of the base class.
		/// </summary>
		[Clipboard(1)]
		public override string Value {
			get => base.Value;
			set => base.Value = value;
		}

		[Clipboard(2)]
		public override string X {
			get => base.X;
			set => base.X = value;
		}

		public void ClearMeasurements() {
			this.Value = string.Empty;
			this.X = string.Empty;
		}
	}
}

using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Open Oval thermal symbol.
    /// </summary>
    public class OpenOvalThermalSymbol : OvalThermalSymbol {
        /// <summary/>
        public OpenOvalThermalSymbol(SizeF size, float gapAngle, ushort spokeCount, float spokeGap, float lineWidth) : base(size, gapAngle, spokeCount, spokeGap, lineWidth) { }
    }
}

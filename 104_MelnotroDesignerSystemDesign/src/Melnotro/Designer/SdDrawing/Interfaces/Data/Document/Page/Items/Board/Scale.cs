// The document scale the System Design editor reads (DocumentOptions.Scale, "DocumentScale" parameter).
namespace Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board
{
    /// <summary>A drawing scale kept as a ratio, e.g. 1:50.</summary>
    public class Scale
    {
        public double Numenator { get; set; } = 1;

        public double Denominator { get; set; } = 1;

        public override string ToString() => $"{Numenator}:{Denominator}";
    }
}

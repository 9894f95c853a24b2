/*
 * An output expression assigned to a plot index. A new one starts enabled and on plot 0 unless a
 * plot is given, and it formats as its name.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis
{
  public class OutputExpression
  {
    public OutputExpression(string name, int plot = 0) {
      Name = name;
      Plot = plot;

      Enabled = true;
    }

    public string Name { get; set; }

    public int Plot { get; set; }

    public bool Enabled { get; set; }

    public override string ToString() {
      return Name;
    }
  }
}

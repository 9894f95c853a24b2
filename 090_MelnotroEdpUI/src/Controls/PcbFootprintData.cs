namespace Melnotro.Edp.UI.Controls
{
    /// <summary>
    /// Immutable name and description pair for a single footprint choice.
    /// </summary>
    public class PcbFootprintData
    {
        public PcbFootprintData(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }

        public string Description { get; }
    }
}

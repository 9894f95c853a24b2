/*
 * Holds a footprint's name and description as settable properties, both given at construction.
 */
namespace Melnotro.Edp.UI.Controls
{
    public partial class PcbFootprintData
    {
        public PcbFootprintData(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}

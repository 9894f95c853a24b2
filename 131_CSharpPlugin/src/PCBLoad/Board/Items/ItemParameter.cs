/*
 * Immutable name and value pair; both are fixed once the constructor runs.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    public class ItemParameter
    {
        public ItemParameter(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}

namespace SimModel.DataModels.ImplementationFiles
{
    /// <summary>
    /// Model object of a parameter stored in a section of say a string object model
    /// implementation.
    /// </summary>
    public class ImplementationParameter
    {
        /// <summary>
        /// Name and value are stored exactly as passed, with no trimming.
        /// </summary>
        public ImplementationParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public override string ToString()
        {
            // Produces text such as: Kind = "General".
            return Name + " = \"" + Value + "\"";
        }
    }
}

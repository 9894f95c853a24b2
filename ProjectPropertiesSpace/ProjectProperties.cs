namespace ProjectPropertiesSpace
{
    /// <summary>
    /// Project (document) properties of the CAD project as name/value rows: [i,0] holds the name
    /// and [i,1] its value.
    /// </summary>
    public class ProjectProperties
    {
        private string[,] properties;

        public string[,] Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// Value of the first property with this name, or "" when there is none.
        /// </summary>
        public string GetProperties(string name)
        {
            for (int i = 0; i < properties.GetLength(0); i++)
                if (properties[i, 0].Equals(name))
                    return properties[i, 1];
            return "";
        }

        public ProjectProperties(string[,] properties)
        {
            this.properties = properties;
        }
    }
}

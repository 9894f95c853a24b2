namespace Melnotro.PCBLIB.DocumentViews.Models
{
    using System;

    internal class Rt_Parameter
    {
        private string name;

        private string value;

        /// <summary>
        /// Creates a new instance without the name being trimmed. 
        /// </summary>
        internal static Rt_Parameter CreateNoNameTrim(string nameArg, string valueArg)
        {
            // Only the value is trimmed here; a null value throws.
            return new Rt_Parameter() { name = nameArg, value = valueArg.Trim() };
        }

        /// <summary>
        /// Creates a new instance without the name being trimmed. 
        /// </summary>
        private Rt_Parameter()
        {
        }

        /// <summary>
        /// Names are trimmed, so " Kind " and "Kind" are the same name; a null name throws.
        /// </summary>
        public Rt_Parameter(string name)
        {
            this.name = name.Trim();
        }

        public Rt_Parameter(string name, string value) : this(name)
        {
            this.value = value.Trim();
        }

        public string Name
        {
            get { return this.name; }
        }

        public string Value
        {
            get { return this.value; }
            // Every write trims, so stored values never have outer whitespace; null throws.
            set { this.value = value.Trim(); }
        }
    }
}

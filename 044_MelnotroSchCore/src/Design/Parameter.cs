namespace Melnotro.Sch.Core.Design
{
    /// <summary>
    /// Parameter of Component also known as Parameter Set, core model object for Component Parameter
    /// </summary>
    public class Parameter : CoreObject, IHasSchData
    {
        public RT_SchDataModel.ISchDataParameter SchData { get; set; }

        /// <summary>
        /// Gets name of parameter.
        /// </summary>
        public string Name { get; }
        
        /// <summary>
        /// Gets value of parameter.
        /// </summary>
        public string Value { get; }
        
        /// <summary>
        /// Gets description of parameter.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Creates instance of Parameter.
        /// </summary>
        public Parameter(Layer2Id id, string name, string value, string description) 
            : base(id)
        {
            Name = name;
            Value = value;
            Description = description;
        }
        
        /// <summary>
        /// Returns the same object as SchData, seen as a graphical object.
        /// </summary>
        public RT_SchDataModel.ISchDataGraphicalObject GetSchData()
        {
            return SchData;
        }
    }
}

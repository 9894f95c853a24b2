namespace Melnotro.BOM.Proxy
{
    using System;
    using Schema;

    /// <summary>Implementation of <c>IProxyBomSchema</c>.</summary>
    internal sealed class ProxyBomSchema : IProxyBomSchema
    {
        /// <summary>
        /// The variable referencing the bom schema.
        /// </summary>
        private readonly IBomSchema schema;

        /// <summary>Constructor taking <c>IBomSchema</c> as the basis for
        /// this object.</summary>
        /// <param name="schema">The schema based on which the object will be created.</param>
        public ProxyBomSchema(IBomSchema schema) => this.schema = schema;

        /// <summary>Returns the API version of the bom schema.</summary>
        /// <returns>Value of BomSchema version</returns>
        public long GetVersion() => this.schema.Version;

        /// <summary>Returns the creation time of the schema as an OLE Automation date.
        /// </summary>
        /// <returns>Creation time of the bom schema</returns>
        public double GetCreatedAt() => this.schema.CreatedAt.ToOADate();

        /// <summary>Returns the schema components.</summary>
        /// <returns>Value of bom schema components</returns>
        public IProxyBomComponentList GetComponents() => new ProxyBomComponentList(this.schema.Components);

        /// <summary>Returns the parameter definitions.</summary>
        /// <returns>Value of the parameter defined in definition list</returns>
        public IProxyBomParameterDefinitionList GetParameterDefinitions() => new ProxyBomParameterDefinitionList(this.schema.ParameterDefinitions);

        /// <summary>Returns the total parameters.</summary>
        /// <returns>The totals of the schema</returns>
        public IProxyBomParameterDictionary GetTotals() => new ProxyBomParameterDictionary(this.schema.Totals);
    }
}

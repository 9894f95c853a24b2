using System;
using Melnotro.ExtensibleLibraries;
using static System.String;

namespace Melnotro.LayerStackManager.LayerSchema
{
    /// <summary>
    /// Names of objects linking a schema entity via LinkedObjects.
    /// </summary>
    public static class LayerTypeLinkedObjects
    {
        /// <summary>
        /// The values are the constant names via nameof, so each name is also the link key stored
        /// in LinkedObjects.
        /// </summary>
        public const string LayerTypeSchemaExtension = nameof(LayerTypeSchemaExtension);
        public const string LayerPropertySchemaExtension = nameof(LayerPropertySchemaExtension);
    }
}

using System;
using System.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary> Interface for a node of the documentation schema.</summary>
    internal interface ISchemaNode<out T> where T : IXJEaseDocNode
    {
        /// <summary> Gets the type of the node. </summary>
        Type Type { get; }

        /// <summary> Gets the minimum number of instances, if any. </summary>
        uint? MinimumInstances { get; }

        /// <summary> Gets the maximum number of instances, if any. </summary>
        uint? MaximumInstances { get; }

        /// <summary> Constructs a list to hold nodes of this type. </summary>
        /// <returns> The new list. </returns>
        IList ConstructNodeList();
    }
}

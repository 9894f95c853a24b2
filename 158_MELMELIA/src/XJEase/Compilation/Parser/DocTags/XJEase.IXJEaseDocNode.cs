using System;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary> Interface for a node of XJEase function documentation.</summary>
    internal interface IXJEaseDocNode
    {
        /// <summary> Gets a value indicating whether this node is valid. </summary>
        bool IsValid { get; }

        /// <summary> Gets the sub nodes permitted beneath this node. </summary>
        List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes { get; }

        /// <summary> Gets the parent node. </summary>
        IXJEaseDocNode ParentNode { get; init; }

        /// <summary> Gets the location of the node. </summary>
        FileLocation Location { get; init; }

        /// <summary> Creates a sub node. </summary>
        /// <param name="subNodeType">  Type of the sub node. </param>
        /// <param name="location">     The location. </param>
        /// <returns> The new sub node. </returns>
        object CreateSubNode(Type subNodeType, FileLocation location);

        /// <summary> Gets a tag of the given type. </summary>
        T GetTag<T>() where T : XJEaseDocTag;

        /// <summary> Gets the tags of the given type. </summary>
        IReadOnlyList<T> GetTags<T>() where T : XJEaseDocTag;
    }
}

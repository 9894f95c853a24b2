using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An implementation of <see cref="ISchemaNode{T}"/> for specifying the number of instances of particular child <see cref="IXJEaseDocNode"/> allowed.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="ISchemaNode{T}" />
    internal class SchemaNode<T> : ISchemaNode<T> where T : IXJEaseDocNode
    {
        #region Properties

        /// <summary>The <see cref="Type"/> of child node.</summary>
        public Type Type => typeof(T);

        #endregion

        /// <inheritdoc/>
        public uint? MinimumInstances { get; }

        /// <inheritdoc/>
        public uint? MaximumInstances { get; }

        /// <inheritdoc/>
        public SchemaNode(uint? minimumInstances = null, uint? maximumInstances = null)
        {
            // A null value means no limit on that side; for example, (1, 1) requires exactly one
            // instance.
            MinimumInstances = minimumInstances;
            MaximumInstances = maximumInstances;
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="SchemaNode{T}"/> class with no limits on the number of instances.
        /// </summary>
        public SchemaNode()
            : this(null, null)
        {
        }

        /// <inheritdoc/>
        public System.Collections.IList ConstructNodeList()
        {
            // A typed list of T is returned so that child nodes of this kind can be stored in it.
            return new List<T>();
        }
    }
}

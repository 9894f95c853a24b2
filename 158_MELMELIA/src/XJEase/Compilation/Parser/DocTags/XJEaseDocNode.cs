/*
 * Base for nodes in a documentation tag tree. Each node keeps one list of children per
 * schema-permitted type and creates children through CreateSubNode. After ValidateInternal, it
 * exposes only the children that passed validation. A static catalogue, built by reflection over
 * the node classes of one or more assemblies, records each concrete node type's tag syntax, help
 * links, permitted child types and marker flag, and rejects schemas whose permitted types form a
 * cycle. Validation descends the tree, checks per-type instance limits and reports problems
 * through the subclass's AddWarning.
 */
using System.Collections;
using System.Reflection;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Reflection;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    internal abstract class XJEaseDocNode : IXJEaseDocNode
    {
        /// <summary>
        /// Shared by all node types; it is null until first built and is set back to null while a
        /// new assembly is being merged in.
        /// </summary>
        private static Dictionary<Type, XJEaseDocNodeMetadata>? m_nodeCatalogue;

        public FileLocation Location { get; init; } = FileLocation.Empty;
        public abstract List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes { get; }
        public abstract List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions { get; }
        protected abstract void AddWarning(WarningId id, params object[] warningArguments);
        /// <summary>
        /// Example: with options (ParentType A → link1, ParentType null → link2), parent A gives
        /// link1 and no parent gives link2. Parent B matches nothing and falls back to the first
        /// option, link1. An empty option list gives an empty string.
        /// </summary>
        public string HelpLink => GetHelpLink(HelpLinkOptions, ParentNode?.GetType());
        public IXJEaseDocNode? ParentNode { get; init; }
        public bool IsValid { get; protected set; }

        /// <summary>
        /// Built lazily from the assembly of the code calling this getter; BuildNodeCatalogue first
        /// catalogues the executing assembly and merges the caller's assembly in after it.
        /// </summary>
        public static Dictionary<Type, XJEaseDocNodeMetadata> NodeCatalogue => m_nodeCatalogue
                                                                               ??= BuildNodeCatalogue(Assembly.GetCallingAssembly());

        /// <summary>
        /// Keyed by exact child type, with an entry added in the constructor for every permitted
        /// type, so a lookup succeeds only for types in the schema.
        /// </summary>
        private Dictionary<Type, IList> SubNodes { get; } = new();

        /// <summary>
        /// Object setup
        /// </summary>
        protected XJEaseDocNode()
        {
            foreach (var subNode in PermittedSubNodes)
            {
                SubNodes.Add(subNode.Type, subNode.ConstructNodeList());
            }
        }

        public T CreateSubNode<T>(FileLocation location = default) where T : IXJEaseDocNode, new()
        {
            // The child is linked to this node as its parent before Add, so its warnings can later
            // walk up to the root. Add throws ArgumentException unless T is exactly a permitted
            // type.
            T tag = new()
                    {
                        ParentNode = this,
                        Location = location,
                    };
            Add(tag);

            return tag;
        }

        public object? CreateSubNode(Type subNodeType, FileLocation location = default)
        {
            try
            {
                // Calls the generic overload by reflection, so callers holding only a runtime Type
                // still get the parent link and schema check. MakeGenericMethod throws
                // ArgumentException if the type breaks that overload's constraints.
                return CreateSubNodeMethod.MakeGenericMethod(subNodeType)
                                          .Invoke(this, [location]);
            }
            catch (TargetInvocationException ex)
            {
                // Hands the exception thrown inside the generic overload, rather than the
                // reflection wrapper, to Rethrow; the null return is reached only if Rethrow
                // returns.
                ex.InnerException!.Rethrow();
                return null;
            }
        }

        /// <summary>
        /// Retrieves the help link for a tag, given it's parent, from a list of options
        /// </summary>
        public static string GetHelpLink(List<IHelpLinkOption<IXJEaseDocNode>> helpLinkOptions, Type? parentType) =>
            helpLinkOptions.FirstOrDefault(o => o.ParentType == parentType)?.HelpLink
            ?? helpLinkOptions.FirstOrDefault()?.HelpLink
            ?? "";

        /// <summary>
        /// Add a new node
        /// </summary>
        private void Add<T>(T tag)
        {
            if (!IsValidNodeType<T>())
            {
                throw new ArgumentException($"Attempt to add a node of invalid type {typeof(T)}");
            }

            var list = SubNodes[typeof(T)];
            list.Add(tag);
        }

        /// <summary>
        /// Get all nodes of a given type
        /// </summary>
        public IReadOnlyList<T> GetTags<T>() where T : XJEaseDocTag
        {
            if (!IsValidNodeType<T>())
            {
                throw new ArgumentException($"Attempt to retrieve tags of invalid type {typeof(T)}");
            }

            // The cast relies on the list made for typeof(T) being a List<T>. Because IsValid
            // starts false, nothing is returned before validation has run.
            List<T> tags = (List<T>)SubNodes[typeof(T)];
            return tags.Where(t => t.IsValid).ToList();
        }

        /// <summary>
        /// Retrieves a singleton node of the given type
        /// </summary>
        public T? GetTag<T>() where T : XJEaseDocTag
        {
            var tags = GetTags<T>();
            if (tags.Count > 1)
            {
                throw new InvalidOperationException("Attempt to get singleton value for multi-valued XJEase DocTag");
            }

            return tags.Any(t => t.IsValid) ? tags[0] : null;
        }

        internal static void AddNodeClassesFromAssembly(Assembly assembly)
        {
            m_nodeCatalogue = BuildNodeCatalogue(assembly);
        }

        protected virtual void ValidateInternal()
        {
            IsValid = ValidateCommon();
        }

        /// <summary>
        /// Validates all sub nodes and checks the instance counts against the schema
        /// </summary>
        protected virtual bool ValidateCommon()
        {
            bool result = true;

            foreach (var (subNodeType, nodes) in SubNodes)
            {
                var maximumInstances = PermittedSubNodes.Single(i => i.Type == subNodeType).MaximumInstances;
                uint count = 0;

                foreach (XJEaseDocNode node in nodes)
                {
                    count++;
                    // Example: with a maximum of 2 and three nodes, the first two are validated
                    // and the third only draws a TooManyDocTagInstances warning. The third is
                    // never validated, so it stays invalid and GetTags omits it, but it does not
                    // make the result false.
                    if (maximumInstances.HasValue && count > maximumInstances)
                    {
                        AddWarning(WarningId.TooManyDocTagInstances, new TagHelpLink(node as XJEaseDocTag), $"{maximumInstances}");
                        continue;
                    }

                    node.ValidateInternal();
                    result &= node.IsValid;
                }
            }

            foreach (var schemaNode in PermittedSubNodes)
            {
                // This count includes every created instance, including invalid ones and ones over
                // the maximum.
                int count = SubNodes.TryGetValue(schemaNode.Type, out var nodes) ? nodes.Count : 0;

                // Example: a minimum of 1 with no instances adds TooFewDocTagInstances and makes
                // the result false.
                if (schemaNode.MinimumInstances.HasValue && count < schemaNode.MinimumInstances)
                {
                    AddWarning(WarningId.TooFewDocTagInstances, new TagHelpLink(schemaNode.Type, GetType()), $"{schemaNode.MinimumInstances}");
                    result = false;
                }
            }

            return result;
        }

        private static Dictionary<Type, XJEaseDocNodeMetadata> BuildNodeCatalogue(Assembly? nodeClassesAssembly = null)
        {
            Dictionary<Type, XJEaseDocNodeMetadata> nodeCatalogue = [];

            // Ensure the nodes of the executing assembly are catalogued before adding another assembly
            if (m_nodeCatalogue == null && nodeClassesAssembly is not null)
            {
                // Trace: the first NodeCatalogue access passes the caller's assembly while the
                // field is null, so this call, made with no assembly, catalogues the executing
                // assembly and stores the result. The outer call then returns early if the
                // caller's assembly is that same one, or merges it in otherwise.
                m_nodeCatalogue = BuildNodeCatalogue();
            }

            // Ensure there's always an assembly to resolve the node catalogue from
            nodeClassesAssembly ??= Assembly.GetExecutingAssembly();

            // Keep the existing catalogue if this assembly has already been added
            if (m_nodeCatalogue?.Keys.Any(t => t.Assembly == nodeClassesAssembly) ?? false)
            {
                return m_nodeCatalogue;
            }

            // Merge the existing node classes before reassigning catalogue
            if (m_nodeCatalogue != null)
            {
                nodeCatalogue.AddRange(m_nodeCatalogue);
                // Until the caller assigns the returned dictionary, the field stays null. An
                // exception while scanning or checking for cycles therefore leaves the catalogue
                // unset, and the next NodeCatalogue access rebuilds it.
                m_nodeCatalogue = null;
            }

            var nodeClasses = from t in nodeClassesAssembly.GetTypes()
                              where typeof(XJEaseDocNode).IsAssignableFrom(t)
                                 && !t.IsAbstract
                                 && t.IsPublicOrInternal()
                              select t;

            foreach (var type in nodeClasses)
            {
                // Each concrete node class needs a parameterless constructor; its metadata is read
                // from a throwaway instance, so its constructor and schema properties run here.
                XJEaseDocNode node = (XJEaseDocNode)Activator.CreateInstance(type)!;
                var tag = node as XJEaseDocTag;

                nodeCatalogue.Add(type, new(tag?.TagSyntax,
                                            node.HelpLinkOptions,
                                            node.PermittedSubNodes.ConvertAll(t => t.Type),
                                            tag?.IsMarkerTag ?? false));
            }

            // Ensure there are no cycles in the node catalogue
            foreach (var type in nodeCatalogue.Where(n => n.Value.TagSyntax == null)
                                              .Select(n => n.Key))
            {
                // Only non-tag nodes, whose TagSyntax is null, serve as roots; tag types are
                // checked when reachable from one.
                EnsureNoCycles(type);
            }

            return nodeCatalogue;

            void EnsureNoCycles(Type type)
            {
                // The set holds only the current path from the root, so one type reached through
                // separate branches is not a cycle.
                HashSet<Type> nodeTypesTraversed = new() { type };
                // ReSharper disable once AccessToModifiedClosure
                EnsureNoCyclesInType(type);

                void EnsureNoCyclesInType(Type nodeType)
                {
                    var node = nodeCatalogue[nodeType];

                    // Using the traversal set, we'll bail as soon as we find a type that is already in the list
                    foreach (var t in node.ValidSubNodeTypes)
                    {
                        // A type that is already on the current path counts as a cycle.
                        if (nodeTypesTraversed.Contains(t))
                        {
                            // Example: if A permits B and B permits A, the path from root A
                            // becomes {A, B}. B's child A is already on that path, so this throws
                            // naming B; a type that permits itself throws at once.
                            throw new InvalidOperationException("Circular XJEaseDoc node hierarchy found for " + nodeType.Name);
                        }
                    }

                    // Continue traversing all types until we've exhausted the hierarchy
                    foreach (var t in node.ValidSubNodeTypes)
                    {
                        // Adding before the recursion and removing after it keeps the set equal to
                        // the path being explored.
                        nodeTypesTraversed.Add(t);
                        EnsureNoCyclesInType(t);
                        nodeTypesTraversed.Remove(t);
                    }
                }
            }
        }
        private bool IsValidNodeType<T>() => SubNodes.ContainsKey(typeof(T));
        private static MethodInfo CreateSubNodeMethod { get; } =
            typeof(XJEaseDocNode).GetMethods(BindingFlags.Instance | BindingFlags.Public)
                                 .Single(m => m.Name == nameof(CreateSubNode) && m.IsGenericMethod);

        public record XJEaseDocNodeMetadata(string? TagSyntax,
                                            List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions,
                                            List<Type> ValidSubNodeTypes,
                                            bool IsMarkerTag);
    }
}

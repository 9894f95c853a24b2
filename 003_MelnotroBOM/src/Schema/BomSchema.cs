/*
 * Holds one bill-of-materials snapshot: its components, parameter definitions and totals, plus the
 * manager it came from, a document file name and a creation time. Every schema built takes a
 * version number from a process-wide counter. BomSchema.Factory exposes a nested factory that
 * creates schemas, components, groups, alternative components, parameter definitions and typed
 * parameters. The factory maps BomParameterType to string, bool, int or double. Copying a schema
 * points the copied components at the new schema, and UpdateTotals hands the schema to the
 * concrete BomManager to fill in the totals.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;

namespace Melnotro.BOM.Schema
{
    public sealed class BomSchema : IBomSchema
    {
        private static readonly Lazy<IBomSchemaFactory> factory = new Lazy<IBomSchemaFactory>(
            () => new BomSchemaFactory());

        /// <summary>
        /// Shared by all schemas. Interlocked.Increment gives each constructed schema its own
        /// increasing Version even when schemas are built on several threads; the first schema gets
        /// 1.
        /// </summary>
        private static long schemaVersion;

        private readonly List<IBomComponent> components = new List<IBomComponent>();

        private readonly List<IBomParameterDefinition> parameterDefinitions = new List<IBomParameterDefinition>();

        private readonly IBomManager manager;

        private readonly IBomParameterDictionary totals = new BomParameterDictionary();

        public BomSchema(IBomManager manager)
        {
            this.manager = manager;
            this.Version = Interlocked.Increment(ref schemaVersion);

            // These are defaults taken from the manager. The copy constructor overwrites them with
            // the source schema's values right after this constructor runs.
            this.DocumentFileName = manager.DocumentFileName;
            this.CreatedAt = DateTime.Now;
        }

        /// <summary>
        /// Chaining to the manager constructor means a copy gets a new Version instead of the
        /// source's, while the file name and creation time come from the source.
        /// </summary>
        public BomSchema(IBomSchema other) : this(other.Manager)
        {
            this.DocumentFileName = other.DocumentFileName;
            this.CreatedAt = other.CreatedAt;
            this.AssignComponents(other.Components);
            this.parameterDefinitions.Assign(other.ParameterDefinitions);
            this.totals.Assign(other.Totals);
        }

        public static IBomSchemaFactory Factory => factory.Value;

        IBomSchemaFactory IBomSchema.Factory => BomSchema.Factory;

        public IBomManager Manager => this.manager;

        public long Version { get; }

        public string DocumentFileName { get; set; }

        public DateTime CreatedAt { get; set; }

        public IList<IBomComponent> Components => this.components;

        public void AssignComponents(IEnumerable<IBomComponent> otherComponents)
        {
            this.components.Assign(otherComponents);
            
            // The foreach casts each item to BomComponent, so every component here must be a
            // BomComponent. Components taken from another schema then report this schema as their
            // Schema.
            foreach (BomComponent comp in this.components)
            {
                comp.Schema = this;
            }
        }

        public IList<IBomParameterDefinition> ParameterDefinitions => this.parameterDefinitions;

        public IBomParameterDictionary Totals => this.totals;

        public void UpdateTotals()
        {
            // The concrete BomManager computes the totals, so Manager must be a BomManager for the
            // AsObject cast to succeed.
            this.Manager.AsObject().UpdateTotals(this);
        }

        private sealed class BomSchemaFactory : IBomSchemaFactory
        {
            public IBomSchema CreateSchema(IBomManager manager) => new BomSchema(manager);

            public IBomSchema CreateSchema(IBomSchema other) => new BomSchema(other);
            
            public IBomComponent CreateComponent(
                IBomSchema schema,
                IBomCatalogItem catalogItem,
                int quantity,
                IBomComponent baseComponent)
                => new BomComponent(schema, catalogItem, quantity, baseComponent);

            public IBomComponent CreateComponent(
                IBomSchema schema,
                IBomCatalogItem catalogItem,
                IBomRepositoryComponent repositoryComponent,
                int quantity,
                IBomComponent baseComponent)
            {
                IBomComponent component =
                    this.CreateComponent(schema, catalogItem, quantity, baseComponent);

                // After building the plain component, loads data from the repository component
                // through the component's importable interface.
                component?.AsImportable<IBomRepositoryComponent>().ImportFrom(repositoryComponent);

                return component;
            }

            public IBomGroup CreateGroup(IBomSchema schema, params IBomComponent[] components)
                => new BomGroup(schema, components);

            public IBomGroup CreateGroup(IBomSchema schema, IEnumerable<IBomComponent> components)
                => new BomGroup(schema, components, true);
            
            public IBomComponent CreateAlternativeComponent(
                IBomSchema schema,
                IBomCatalogItem alternativeCatalogItem,
                IBomComponent originalComponent)
                => new BomAlternativeComponent(schema, alternativeCatalogItem, originalComponent);

            public IBomGroup CreateAlternativeGroup(
                IBomSchema schema,
                IEnumerable<IBomComponent> alternativeComponents,
                IBomComponent originalComponent)
                => new BomGroup(schema, alternativeComponents, originalComponent, true);

            public IBomParameterDefinition CreateParameterDefinition<T>(
                string name,
                BomParameterSource source,
                bool isSystem,
                IComparer<IBomParameter> comparer)
                => new BomParameterDefinition<T>(name, source, isSystem, comparer);

            public IBomParameterDefinition CreateParameterDefinition(
                string name,
                BomParameterType type,
                BomParameterSource source,
                bool isSystem,
                IComparer<IBomParameter> comparer)
            {
                // Maps the enum to a generic argument: Number becomes int and Double becomes
                // double. Any other enum value throws BomException.
                switch (type)
                {
                    case BomParameterType.String:
                        return this.CreateParameterDefinition<string>(name, source, isSystem, comparer);
                    case BomParameterType.Boolean:
                        return this.CreateParameterDefinition<bool>(name, source, isSystem, comparer);
                    case BomParameterType.Number:
                        return this.CreateParameterDefinition<int>(name, source, isSystem, comparer);
                    case BomParameterType.Double:
                        return this.CreateParameterDefinition<double>(name, source, isSystem, comparer);
                    default:
                        throw new BomException($"Unknown parameter type: {type}");
                }
            }

            public IBomParameter CreateParameter<T>(
                string name,
                T value,
                BomParameterSource source,
                IComparer<IBomParameter> comparer) => new BomParameter<T>(name, value, source, comparer);
            
            public IBomParameter CreateParameter<T>(
                string name,
                Func<T> valueFactory,
                BomParameterSource source,
                IComparer<IBomParameter> comparer) => new BomParameter<T>(name, valueFactory, source, comparer);

            public IBomParameter CreateParameter(
                string name,
                string value,
                BomParameterType type,
                BomParameterSource source,
                IComparer<IBomParameter> comparer)
            {
                switch (type)
                {
                    case BomParameterType.String:
                        return this.CreateParameter<string>(name, value, source, comparer);
                    case BomParameterType.Boolean:
                        // For non-string types, the text is converted with ConvertFrom<string>
                        // before the typed parameter is built.
                        return this.CreateParameter<bool>(name, ConvertFrom<string>.ToBoolean(value), source, comparer);
                    case BomParameterType.Number:
                        return this.CreateParameter<int>(name, ConvertFrom<string>.ToInt32(value), source, comparer);
                    case BomParameterType.Double:
                        return this.CreateParameter<double>(name, ConvertFrom<string>.ToDouble(value), source, comparer);
                    default:
                        throw new BomException($"Unknown parameter type: {type}");
                }
            }

            /// <summary>
            /// Takes the name, type, source and comparer from the definition, so the parameter's
            /// CLR type follows definition.Type.
            /// </summary>
            public IBomParameter CreateParameter(IBomParameterDefinition definition, string value)
                => this.CreateParameter(definition.Name, value, definition.Type, definition.Source, definition.Comparer);
        }
    }
}

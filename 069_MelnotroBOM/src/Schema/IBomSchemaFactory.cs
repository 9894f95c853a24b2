using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Melnotro.BOM.Schema
{
    /// <summary>
    /// A factory that allows to manipulate bom components and schema instances.
    /// </summary>
    public interface IBomSchemaFactory
    {
        /// <summary>
        /// Creates an empty schema with bom manager specified.
        /// </summary>
        /// <param name="manager">BOM manager of items that are used as an entities repository.</param>
        /// <returns>Returns a new <see cref="IBomSchema"/> assigned to <paramref name="manager"/> and empty.</returns>
        IBomSchema CreateSchema(IBomManager manager);

        /// <summary>
        /// Creates an empty schema which is built from source one. New schema will be "linked" with another one by its BOM manager.
        /// </summary>
        /// <param name="other">Source schema.</param>
        /// <returns>Empty schema with the same repository.</returns>
        IBomSchema CreateSchema(IBomSchema other);

        /// <summary>
        /// Creates a new, unattached component of specific <see cref="schema"/> using <see cref="IBomCatalogItem"/>.
        /// </summary>
        /// <param name="schema">An instance of schema which the component belongs to.</param>
        /// <param name="catalogItem"><see cref="IBomCatalogItem"/> linked to newly created component.</param>
        /// <param name="quantity">Quantity of components in the line.</param>
        /// <param name="baseComponent">A base component if any provided.</param>
        /// <returns>Compliant implementation of <see cref="IBomComponent"/>.</returns>
        IBomComponent CreateComponent(IBomSchema schema, IBomCatalogItem catalogItem, int quantity = 1, IBomComponent baseComponent = null);

        /// <summary>
        /// Creates a new, unattached component of specific <see cref="schema"/> using <see cref="IBomCatalogItem"/>.
        /// </summary>
        /// <param name="schema">An instance of schema which the component belongs to.</param>
        /// <param name="catalogItem"><see cref="IBomCatalogItem"/> linked to newly created component.</param>
        /// <param name="repositoryComponent">A component to take parameters from to newly created one.</param>
        /// <param name="quantity">Quantity of components in the line.</param>
        /// <param name="baseComponent">A base component if any provided.</param>
        /// <returns>Compliant implementation of <see cref="IBomComponent"/>.</returns>
        IBomComponent CreateComponent(IBomSchema schema, IBomCatalogItem catalogItem, IBomRepositoryComponent repositoryComponent, int quantity = 1, IBomComponent baseComponent = null);

        /// <summary>
        /// Creates a new, unattached group of <see cref="IBomComponent"/>.
        /// </summary>
        /// <param name="schema">An instance of schema which the component belongs to.</param>
        /// <param name="components">Array of <see cref="IBomComponent"/> that are elements of the group.</param>
        /// <returns>Compliant implementation of <see cref="IBomGroup"/>.</returns>
        IBomGroup CreateGroup(IBomSchema schema, params IBomComponent[] components);

        /// <summary>
        /// Creates a new, unattached group of <see cref="IBomComponent"/>.
        /// </summary>
        /// <param name="schema">An instance of schema which the component belongs to.</param>
        /// <param name="components">Enumerable of <see cref="IBomComponent"/> that are elements of the group.</param>
        /// <returns>Compliant implementation of <see cref="IBomGroup"/>.</returns>
        IBomGroup CreateGroup(IBomSchema schema, IEnumerable<IBomComponent> components);

        /// <summary>
        /// Created alternative component.
        /// </summary>
        /// <param name="schema">An instance of schema which alternative will belong to.</param>
        /// <param name="alternativeCatalogItem">The catalog item.</param>
        /// <param name="originalComponent">The original component which items are created as alternatives to.</param>
        /// <returns>The alternative component.</returns>
        /// <remarks>If alternative group exists in <paramref name="schema"/> and is assigned to original component - new component is added to that group. Otherwise returned component is added like a normal one.</remarks>
        IBomComponent CreateAlternativeComponent(IBomSchema schema, IBomCatalogItem alternativeCatalogItem, IBomComponent originalComponent);

        /// <summary>
        /// Creates an alternative group.
        /// </summary>
        /// <param name="schema">An instance of schema which alternative will belong to.</param>
        /// <param name="alternativeComponents">Alternative components.</param>
        /// <param name="originalComponent">The original component which items are created as alternatives to.</param>
        /// <returns>Alternative component.</returns>
        /// <remarks>Group is created even if there is 1 and only alternative component. Or no components at all. Then this group will be empty and easely removed if needed.</remarks>
        IBomGroup CreateAlternativeGroup(IBomSchema schema, IEnumerable<IBomComponent> alternativeComponents, IBomComponent originalComponent);

        /// <summary>
        /// Creates definition for parameter by its parameter type reference.
        /// </summary>
        /// <typeparam name="T">Type of parameter to create.</typeparam>
        /// <param name="name">Name of parameter.</param>
        /// <param name="source">Source of data (table columns where data comes from).</param>
        /// <param name="isSystem">Tells whether </param>
        /// <param name="comparer">Comparer instance.</param>
        /// <returns>Parameter definition.</returns>
        IBomParameterDefinition CreateParameterDefinition<
            [SuppressMessage("Microsoft.Performance", "CA1814: Avoid Unnecessary Runtime Type Check", Justification = "That's an trackable error of other code sanity checks.")]
#pragma warning disable 1573
            T
#pragma warning restore 1573
        >(string name, BomParameterSource source, bool isSystem = false, IComparer<IBomParameter> comparer = null);
        
        /// <summary>
        /// Creates definition for parameter by its <see cref="BomParameterType"/>.
        /// </summary>
        /// <param name="name">Name of parameter.</param>
        /// <param name="type">Type of parameter.</param>
        /// <param name="source">Data source of parameter.</param>
        /// <param name="isSystem">Tells whether </param>
        /// <param name="comparer">Comparer instance.</param>
        /// <returns>Parameter definition.</returns>
        IBomParameterDefinition CreateParameterDefinition(string name, BomParameterType type, BomParameterSource source, bool isSystem = false, IComparer<IBomParameter> comparer = null);

        /// <summary>
        /// Creates a parameter and its value using strong typing.
        /// </summary>
        /// <param name="name">Name of parameter.</param>
        /// <param name="value">Value.</param>
        /// <param name="source">Value data source.</param>
        /// <param name="comparer">Comparer instance.</param>
        /// <returns>Created parameter with both value and it's type.</returns>
        IBomParameter CreateParameter<T>(string name, T value, BomParameterSource source, IComparer<IBomParameter> comparer = null);

        /// <summary>
        /// Creates a parameter and its value using strong typing.
        /// </summary>
        /// <param name="name">Name of parameter.</param>
        /// <param name="valueFactory">Function to produce the value.</param>
        /// <param name="source">Value data source.</param>
        /// <param name="comparer">Comparer instance.</param>
        /// <returns>Created parameter with both value and it's type.</returns>
        IBomParameter CreateParameter<T>(string name, Func<T> valueFactory, BomParameterSource source, IComparer<IBomParameter> comparer = null);

        /// <summary>
        /// Creates a parameter and its value using weak typing.
        /// </summary>
        /// <param name="name">Name of parameter.</param>
        /// <param name="value">Value.</param>
        /// <param name="type">Value type.</param>
        /// <param name="source">Value data source.</param>
        /// <param name="comparer">Comparer instance.</param>
        /// <returns>Created parameter with both value and it's type.</returns>
        IBomParameter CreateParameter(string name, string value, BomParameterType type, BomParameterSource source, IComparer<IBomParameter> comparer = null);

        /// <summary>
        /// Creates a parameter and its value using parameter definition
        /// </summary>
        /// <param name="definition">Parameter definition.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>Newly created parameter</returns>
        IBomParameter CreateParameter(IBomParameterDefinition definition, string value);
    }
}

/*
 * Yields one BOM repository component for each non-inferred, BOM-eligible component of the
 * repository document, numbered from 1. Each project variant that varies the component adds a
 * variation to it. Per-variant copies of a component, whose unique ids contain '@', are indexed
 * first, so each variant can use its copy when building the variation. PCB parameters come from a
 * matched PCB component when options ask for them.
 */
using Melnotro.BOM.Contracts;
using Melnotro.BOM.Schema;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.SupplyChainAPI.Contracts.Common;
using Rt_EDMS;
using rt_TML;
using RT_ClientServerInterface;
using RT_CommonInterfaces;
using RT_Library;
using RT_NetworkActivityMonitor.Common;
using RT_Workspace;
using System;
using System.Collections;
using System.Collections.Generic;
using RT_XMLParser.Common;
using RTW_APIBridge;

namespace Melnotro.BOM.Repository
{
	internal sealed class MultiVariantComponentProvider : BaseComponentProvider
	{
		public MultiVariantComponentProvider(BomRepository repository)
			: base(repository)
		{
		}

		public override IEnumerable<IBomRepositoryComponent> GetComponents()
		{
			var projDoc = Repository.Document;
			if (projDoc == null) yield break;

			// AllowedForBom is an iterator, so each loop below re-runs the filter over
			// Components().
			IEnumerable<IComponent> projComponents = projDoc.Components().AllowedForBom();

			// Store project variants for easier access
			var projectVariants = new Dictionary<string, IProjectVariant>(StringComparer.OrdinalIgnoreCase);
			foreach (var projectVariant in Repository.Project.ProjectVariants())
			{
				projectVariants[projectVariant.DM_Description()] = projectVariant;
			}

			// store components that have been varied in any way with their unique ids
			var variedComponents = new Dictionary<string, IComponent>(StringComparer.OrdinalIgnoreCase);
			foreach (var component in projComponents)
			{
				var id = component.DM_UniqueId();
				if (id.IndexOf('@') >= 0)
				{
					// Keyed by the full '@' id, so the lookup below can find "U1@Lite" for
					// component "U1" in variant "Lite".
					variedComponents[id] = component;
				}
			}

			int index = 0;
			foreach (var component in projComponents)
			{
				if (component.DM_IsInferredObject())
					continue;

				IComponent pcbComponent = null;
				if (Repository.Options.IncludePcbParameters)
				{
					// The PCB component is matched once here and reused for every variant. When
					// the source is a PCB document, or no match is found, the component itself is
					// used.
					if (!IsSourcePcbDoc)
					{
						pcbComponent = GetMatchedPcbComponent(component); // match pcbComponent once for component before iterating over variants
					}
					if (pcbComponent == null)
					{
						pcbComponent = component;
					}
				}

				// The pre-increment makes indices 1-based. Variations below reuse the parent's
				// index.
				var repComponent = Repository.CreateComponent(component, pcbComponent, ++index);
				
				// create variations for each variant

				foreach (var pair in projectVariants)
				{
					var variantDescription = pair.Key;
					var projectVariant = pair.Value;

					var variation = FindComponentVariation(projectVariant, component);
					if (variation == null) continue;

					IComponent variedComponent = null;
					var id = component.DM_UniqueId();
					// A variation is recorded when the component is itself a per-variant copy,
					// when a copy exists for this variant, or when the variation kind is not
					// installed.
					if (id.IndexOf('@') >= 0 || variedComponents.TryGetValue(id + "@" + variantDescription, out variedComponent) ||
						variation.DM_VariationKind() != TVariationKind.dkVariation_Installed)
					{
						// look for pcb variedComponent too
						var pcbVariedComponent = variedComponent != null && Repository.Options.IncludePcbParameters && !IsSourcePcbDoc ? GetMatchedPcbComponent(variedComponent) : null;

						// Falls back to the base component and its PCB match when no varied copy
						// or varied PCB match was found.
						var varDocComponent = Repository.CreateComponent(variedComponent ?? component, pcbVariedComponent ?? pcbComponent, index, variation);

						repComponent.AddVariation(variantDescription, varDocComponent);
					}
				}

				yield return repComponent;
			}
		}
	}
}

/*
 * Models a part as it appears under one project variant. It takes its designator, hierarchy path,
 * project data and annotation flag from the original part, holds a single Variation, and answers
 * library-link queries from that variation's alternate library link. CollectParameters builds the
 * parameter set in stages. It starts from the variation's values, laid over the original part's
 * parameter metadata. It then adds model-name parameters from this part's current implementations
 * and carries over original virtual parameters the variation does not override. Last, it resolves
 * special values and, only when some value is still a formula, evaluates formulas.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.InterfaceProviders;
using Melnotro.Sch.SignalCreator.ModelUtils;
using Melnotro.Sch.SignalCreator.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using RT_Library;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class AlternatePartInfo : PartInfo
    {
        /// <summary>
        /// Assigned only when the variation carries an alternate library link; the library getters
        /// below read it without a null check, so they expect that link to have been present.
        /// </summary>
        private readonly Melnotro.Sch.Data.Project.Project.AlternateLibraryLink alternateLibraryLink;

        public override string UniqueId { get; }

        public override bool IsAlternatePart => true;

        /// <summary>
        /// Takes the first entry of GetVariations, which the constructor seeds through
        /// base.AddVariation; the AddVariation override keeps any later one from being added here.
        /// </summary>
        public Variation Variation => GetVariations().First();

        public string ProjectVariantUniqueId { get; }

        public string ProjectVariantDescription { get; }

        public override int ProjectVariantIndex { get; }

        /// <summary>
        /// Declared with new, so code holding this object as a PartInfo sees the base member, not
        /// this one.
        /// </summary>
        public new PartInfo OriginalPartInfo { get; }

        /// <summary>
        /// When true, a variation's "Comment" parameter takes its data object and unique id from
        /// the variation's part definition instead of from the original part.
        /// </summary>
        public bool HasComponentDefinition { get; set; } = true;
        public AlternatePartInfo(Layer3Id id, PartInfo originalPartInfo, string footprint, Part part,
            IEnumerable<PinInfo> pins, Variation variation, string projectVariantUniqueId,
            string projectVariantDescription, int projectVariantIndex)
            : base(id, new PartFullDesignatorInfo(originalPartInfo.FullDesignatorInfo), footprint, part,
                originalPartInfo.HierarchyPath, originalPartInfo.ProjectData, originalPartInfo.HasCustomAnnotation)
        {
            UniqueId = part.GetUniqueId();
            AddPins(pins);
            // Calls the base method directly because this class's own AddVariation override
            // throws.
            base.AddVariation(variation);
            ProjectVariantUniqueId = projectVariantUniqueId;
            ProjectVariantDescription = projectVariantDescription;
            ProjectVariantIndex = projectVariantIndex;
            OriginalPartInfo = originalPartInfo;

            if (variation.AlternateLibraryLink != null)
            {
                alternateLibraryLink = variation.AlternateLibraryLink;
            }
        }

        public override void AddVariation(Variation variation)
        {
            // Any later attempt to add a variation is rejected, so Variation always refers to the
            // one given at construction.
            throw new InvalidOperationException("AlternatePartInfo can keep only own Variation.");
        }

        protected override IReadOnlyDictionary<string, ParameterInfo> CollectParameters()
        {
            var parametersProvider = new ParametersProvider(Rt_Schematic.TObjectId.eComponentInstance, ProjectData);

            IReadOnlyDictionary<string, string> parameters = Variation.GetParameters();
            IReadOnlyDictionary<string, ParameterInfo> originalPartParameters = OriginalPartInfo.GetParameters();

            foreach (var varName in parameters.Keys)
            {
                var varValue = parameters[varName];
                ParameterInfo newParameter;
                // Parameters the original part already has keep its description, visibility,
                // virtual and sync flags; only the value comes from the variation.
                if (originalPartParameters.TryGetValue(varName, out ParameterInfo orgParam))
                {
                    RT_SchDataModel.ISchDataParameter parameterData;
                    string uniqueId;
                    // The name match ignores case, so "comment" or "COMMENT" also takes the
                    // part-definition comment.
                    if (HasComponentDefinition && varName.Equals("Comment", StringComparison.OrdinalIgnoreCase))
                    {
                        parameterData = Variation.PartDefinition.SchData.GetComment();
                        uniqueId = parameterData.GetUniqueId();
                    }
                    else
                    {
                        parameterData = orgParam.ParameterData;
                        uniqueId = orgParam.UniqueId;
                    }

                    newParameter = new ParameterInfo(varName, string.Empty, varValue, uniqueId,
                        orgParam.Description, orgParam.IsVisible, orgParam.IsVirtual, orgParam.AllowLibSync,
                        orgParam.AllowDbSync);

                    newParameter.SetParameterData(parameterData);
                }
                else
                {
                    // A name unknown to the original part gets empty unique id and description;
                    // following the argument order used above, a new Comment is made visible and a
                    // new Designator is made virtual.
                    newParameter = new ParameterInfo(varName, string.Empty, varValue, string.Empty, string.Empty,
                        "Comment".Equals(varName, StringComparison.OrdinalIgnoreCase),
                        "Designator".Equals(varName, StringComparison.OrdinalIgnoreCase));
                }

                parametersProvider.AddOrUpdate(varName, newParameter);
            }

            // Each model type adds a parameter whose value is the model name of the part's current
            // implementation in that category, or empty when there is none; later stages can no
            // longer treat it as a missing name.
            IEnumerable<(string category, string modelParamName)> modelTypes = IoCProvider.Resolve<IModelTypesProvider>().GetModelTypes();

            foreach ((string category, string modelParamName) in modelTypes)
            {
                string modelParamValue = Melnotro.Sch.Core.DesignUtils.SchematicUtils.GetCurrentImplementation(Part.SchData, category)?.GetModelName() ?? string.Empty;

                var newParameter = new ParameterInfo(modelParamName, string.Empty, modelParamValue,
                    string.Empty, string.Empty, false, true, false, true);

                parametersProvider.AddOrUpdate(modelParamName, newParameter);
            }

            // add virtual parameters which are not overridden in variation
            foreach (ParameterInfo orgParam in
                     originalPartParameters.Values.Where(orgParam =>
                         orgParam.IsVirtual && !parametersProvider.Map.ContainsKey(orgParam.Name)))
            {
                // Original virtual parameters only fill gaps: a name already set by the variation
                // or by a model type keeps that value.
                parametersProvider.AddOrUpdate(orgParam.Name, orgParam);
            }

            // Special values are resolved first, so formula evaluation sees what they produced.
            PartInfoUtils.TryToFindAndFillSpecialValues(this, parametersProvider);

            if(parametersProvider.Map.Values.Any(p => ParameterUtils.IsFormulaString(p.Value)))
            {
                // Runs only when at least one collected value is still a formula string after
                // special-value filling.
                FormulaEvaluatorUtils.Evaluate(parametersProvider, ProjectData, Part.GetSchematic(ProjectData), HierarchyPath);
            }

            return parametersProvider.Map;
        }

        public override Point GetDesignatorLocation()
        {
            // The designator location is relative to the part, so the part location is added; an
            // offset of (10, 5) on a part at (100, 200) gives (110, 205).
            var designatorLocation = Part.SchData.GetDesignator().GetLocation();
            return new Point(designatorLocation.X + Part.Location.X,
                designatorLocation.Y + Part.Location.Y);
        }

        public override string GetSourceLibraryName()
        {
            // The library name comes from the original part, while the other library getters read
            // the alternate link.
            return OriginalPartInfo.Part.SchData.GetSourceLibraryName();
        }

        public override string GetLibraryReference()
        {
            // Library reference, design item id and symbol reference all return the same
            // DesignItemId from the link.
            return alternateLibraryLink.DesignItemId;
        }

        public override TLibIdentifierKind GetLibIdentifierKind()
        {
            return alternateLibraryLink.LibIdentifierKind;
        }

        public override string GetLibraryIdentifier()
        {
            return alternateLibraryLink.LibraryIdentifier;
        }

        public override string GetDesignItemId()
        {
            return alternateLibraryLink.DesignItemId;
        }

        public override string GetSymbolReference()
        {
            return alternateLibraryLink.DesignItemId;
        }

        public override bool GetUseLibraryName()
        {
            return alternateLibraryLink.UseLibraryName;
        }

        public override bool GetUseDbTableName()
        {
            return alternateLibraryLink.UseDbTableName;
        }

        public override string GetVaultGuid()
        {
            return alternateLibraryLink.VaultGuid;
        }

        public override string GetItemGuid()
        {
            return alternateLibraryLink.ItemGuid;
        }

        public override string GetRevisionGuid()
        {
            return alternateLibraryLink.RevisionGuid;
        }
        
        public override bool IsValidForComparison()
        {
            // Comparison is done only when the alternate link does not keep the same footprint.
            return !alternateLibraryLink.IsSameFootprint;
        }
    }
}

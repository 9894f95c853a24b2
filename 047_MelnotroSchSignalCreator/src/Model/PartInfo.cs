/*
 * Wraps one schematic part with its designators, footprint, hierarchy path and project, and holds
 * the pins and variations added to it. Parameters are either passed to the constructor or built on
 * the first request and then cached. To build them, the part's parameters are read, passed to
 * PartInfoUtils to fill special values, and sent to the formula evaluator if any value is a
 * formula. Library details come from the part's schematic data; the source library name is sorted
 * into an identifier kind, and that kind decides how the library identifier string is built. A
 * part that has a MultiPartInfo owner reports that owner; otherwise it is its own owner and its
 * only sub-part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Utils;
using RT_Library;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.SignalCreator.ModelUtils;
using Melnotro.Sch.SignalCreator.Project;
using Melnotro.Sch.SignalCreator.Utils;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class PartInfo : Layer3ObjectBase, IPartInfo
    {
        public PartFullDesignatorInfo FullDesignatorInfo { get; }

        public string Footprint { get; }

        public Part Part { get; }

        /// <summary>
        /// Pins reach this list through AddPin, which also links each pin back to this part.
        /// </summary>
        private readonly List<PinInfo> pins = new List<PinInfo>();
        private readonly List<Variation> variations = new List<Variation>();

        public HierarchyPath HierarchyPath { get; }

        public ProjectData ProjectData { get; }

        public bool HasCustomAnnotation { get; }

        public virtual string UniqueId => Part.GetUniqueId();

        /// <summary>
        /// A plain part is never alternate and reports variant index -1; derived types may override
        /// both.
        /// </summary>
        public virtual bool IsAlternatePart { get; } = false;

        public virtual int ProjectVariantIndex { get; } = -1;

        /// <summary>
        /// Stays null until SetOwnerPart is called, and while it is null GetOwnerPart returns this
        /// part itself.
        /// </summary>
        private MultiPartInfo ownerPart;
        /// <summary>
        /// Holds the dictionary given to the constructor or, if that was null, the result of
        /// CollectParameters from the first access; it is not rebuilt after that.
        /// </summary>
        private IReadOnlyDictionary<string, ParameterInfo> parameters;

        public PartInfo(
            Layer3Id id,
            PartFullDesignatorInfo fullDesignatorInfo,
            string footprint,
            Part part,
            HierarchyPath hierarchyPath,
            ProjectData projectData,
            bool hasCustomAnnotation,
            IReadOnlyDictionary<string, ParameterInfo> parameters = null)
            : base(id)
        {
            FullDesignatorInfo = fullDesignatorInfo;
            Footprint = footprint;
            Part = part;
            HierarchyPath = hierarchyPath;
            ProjectData = projectData;
            HasCustomAnnotation = hasCustomAnnotation;
            this.parameters = parameters;
        }

        public IEnumerable<PinInfo> GetPins()
        {
            return pins;
        }

        public void AddPin(PinInfo pin)
        {
            // This overwrites any earlier Part on the pin, so a pin added to two parts points at
            // the last one while both lists hold it.
            pin.Part = this;
            pins.Add(pin);
        }

        protected void AddPins(IEnumerable<PinInfo> pins)
        {
            foreach (var id in pins)
            {
                AddPin(id);
            }
        }

        public IEnumerable<Variation> GetVariations()
        {
            return variations;
        }

        public virtual void AddVariation(Variation variation)
        {
            variations.Add(variation);
        }

        public ParameterInfo GetParameter(string parameterName)
        {
            // TryGetValue leaves the result null for a missing name, and matching follows the
            // dictionary's own key comparer.
            GetParameters().TryGetValue(parameterName, out var parameterInfo);
            return parameterInfo;
        }

        public IReadOnlyDictionary<string, ParameterInfo> GetParameters()
        {
            // The first call builds and stores the map, and later calls return that same instance.
            return parameters ?? (parameters = CollectParameters());
        }

        protected virtual IReadOnlyDictionary<string, ParameterInfo> CollectParameters()
        {
            // A part without schematic data fails here on its first parameter access, with an
            // exception instead of an empty map.
            if (Part?.SchData == null)
            {
                throw new ArgumentException("Part field & its SchData property should never be NULL on the instance of PartInfo class.");
            }

            var parametersProvider = PartInfoUtils.GetParametersFromPart(Part, ProjectData);
            PartInfoUtils.TryToFindAndFillSpecialValues(this, parametersProvider);
            // Reading p.Value first runs each parameter's own lazy formula step, so this test sees
            // the values that result from that step.
            if (parametersProvider.Map.Values.Any(p => ParameterUtils.IsFormulaString(p.Value)))
            {
                FormulaEvaluatorUtils.Evaluate(parametersProvider, ProjectData, Part.GetSchematic(ProjectData), HierarchyPath);
            }
            return parametersProvider.Map;
        }

        /// <summary>
        /// Sub-parts of a multi-part report the shared MultiPartInfo, so callers that group by
        /// owner see one entry for the whole part.
        /// </summary>
        public IPartInfo GetOwnerPart()
        {
            if (ownerPart != null)
                return ownerPart;
            return this;
        }

        public void SetOwnerPart(MultiPartInfo ownerPart)
        {
            this.ownerPart = ownerPart;
        }

        /// <summary>
        /// A plain part yields itself as its only sub-part, so single parts and multi-parts can be
        /// walked the same way through IPartInfo.
        /// </summary>
        public IEnumerable<PartInfo> GetSubParts()
        {
            yield return this;
        }

        public virtual Point GetDesignatorLocation()
        {
            return Part.SchData.GetDesignator().GetLocation().ToPoint();
        }

        public virtual string GetSourceLibraryName()
        {
            return Part.SchData.GetSourceLibraryName();
        }

        public virtual string GetLibraryReference()
        {
            return Part.SchData.GetLibReference();
        }

        public virtual TLibIdentifierKind GetLibIdentifierKind()
        {
            // The kind is None unless the part uses its library name and that name is neither
            // empty nor an asterisk.
            if (Part.SchData.GetUseLibraryName())
            {
                string sourceLibraryName = Part.SchData.GetSourceLibraryName();
                if (!string.IsNullOrEmpty(sourceLibraryName) && !sourceLibraryName.IsAsterisk())
                {
                    return GetLibIdentifierKind(sourceLibraryName);
                }
            }
            return TLibIdentifierKind.LibIdentifierKind_None;
        }

        private TLibIdentifierKind GetLibIdentifierKind(string sourceLibraryName)
        {
            // Only the text before the first '/' is sorted, so 'Lib/Item' is tested as 'Lib'; a
            // name that starts with '/' leaves an empty string and gives None.
            int indexOfVault = sourceLibraryName.IndexOf('/');

            if (indexOfVault != -1)
                sourceLibraryName = sourceLibraryName.Substring(0, indexOfVault);

            if (sourceLibraryName.Length == 0)
            {
                return TLibIdentifierKind.LibIdentifierKind_None;
            }
            else if (sourceLibraryName.Equals("<Company> Vault", StringComparison.OrdinalIgnoreCase))
            {
                // The match against the fixed vault name ignores letter case.
                return TLibIdentifierKind.LibIdentifierKind_VaultGUID;
            }
            else if (PathHelper.IsPathRooted(sourceLibraryName))
            {
                // A rooted path later becomes the identifier unchanged.
                return TLibIdentifierKind.LibIdentifierKind_FullPath;
            }
            else if (!FileExtensionsHelper.IsSupportedFileExtension(PathHelper.GetExtension(sourceLibraryName)))
            {
                // A name without a supported library file extension is treated as a bare library
                // name.
                return TLibIdentifierKind.LibIdentifierKind_LibName;
            }
            else
            {
                return TLibIdentifierKind.LibIdentifierKind_FileName;
            }
        }

        public virtual string GetLibraryIdentifier()
        {
            // The database table name is passed only when the part uses it; otherwise it is empty
            // and no suffix is added.
            return GetLibraryIdentifier(
                GetLibIdentifierKind(),
                Part.SchData.GetSourceLibraryName(),
                Part.SchData.GetUseDBTableName() ? Part.SchData.GetDatabaseTableName() : string.Empty);
        }

        private string GetLibraryIdentifier(TLibIdentifierKind libIdentifierKind, string sourceLibraryName, string databaseTableName)
        {
            string result;
            switch (libIdentifierKind)
            {
                case TLibIdentifierKind.LibIdentifierKind_LibName:
                    // This gets the whole source library name, not the part before '/' that was
                    // used to pick the kind.
                    result = PathHelper.GetFileNameWithoutExtension(sourceLibraryName);
                    break;
                case TLibIdentifierKind.LibIdentifierKind_FileName:
                    result = PathHelper.GetFileName(sourceLibraryName);
                    break;
                case TLibIdentifierKind.LibIdentifierKind_FullPath:
                    result = sourceLibraryName;
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            // The table suffix is added only to a non-empty identifier of a database library file,
            // so identifier X with table T gives 'X/T'.
            if (result != string.Empty &&
                databaseTableName != string.Empty &&
                FileExtensionsHelper.IsDbLibraryFile(sourceLibraryName))
            {
                return result + "/" + databaseTableName;
            }
            return result;
        }

        public virtual string GetDesignItemId()
        {
            return Part.SchData.GetDesignItemId();
        }

        public virtual string GetSymbolReference()
        {
            return Part.SchData.GetLibReference();
        }

        public virtual bool GetUseLibraryName()
        {
            return Part.SchData.GetUseLibraryName();
        }

        public virtual bool GetUseDbTableName()
        {
            return Part.SchData.GetUseDBTableName();
        }

        public virtual string GetVaultGuid()
        {
            return Part.SchData.GetVaultGUID();
        }

        public virtual string GetItemGuid()
        {
            return Part.SchData.GetItemGUID();
        }

        public virtual string GetRevisionGuid()
        {
            return Part.SchData.GetRevisionGUID();
        }

        public virtual bool IsValidForComparison()
        {
            return true;
        }

        public bool IsAnnotated()
        {
            // Checks the component physical designator, after any multichannel pattern was
            // applied: 'R?' counts as not annotated and 'R12' as annotated.
            return FullDesignatorInfo.ComponentPhysicalDesignator.IndexOf('?') == -1;
        }
    }
}

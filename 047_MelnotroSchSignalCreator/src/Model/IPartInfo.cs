/*
 * Describes one placed part as the signal creator sees it: its id, designator data, footprint,
 * hierarchy path and owning project, plus access to its pins, parameters, variations and its
 * library, database and vault identification. Parts can nest, with GetOwnerPart and GetSubParts
 * linking a part to its owner and to its sub-parts. IsValidForComparison lets callers check a part
 * before comparing it.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.SignalCreator.Project;
using RT_Library;

namespace Melnotro.Sch.SignalCreator.Model
{
    public interface IPartInfo
    {
        Layer3Id Id { get; set; }
        PartFullDesignatorInfo FullDesignatorInfo { get; }
        string Footprint { get; }
        Part Part { get; }
        HierarchyPath HierarchyPath { get; }
        ProjectData ProjectData { get; }
        bool HasCustomAnnotation { get; }
        string UniqueId { get; }
        bool IsAlternatePart { get; }
        int ProjectVariantIndex { get; }

        void InitId();
        IEnumerable<PinInfo> GetPins();
        IEnumerable<Variation> GetVariations();
        ParameterInfo GetParameter(string parameterName);
        IReadOnlyDictionary<string, ParameterInfo> GetParameters();
        IPartInfo GetOwnerPart();
        IEnumerable<PartInfo> GetSubParts();
        Point GetDesignatorLocation();
        string GetSourceLibraryName();
        string GetLibraryReference();
        TLibIdentifierKind GetLibIdentifierKind();
        string GetLibraryIdentifier();
        string GetDesignItemId();
        string GetSymbolReference();
        bool GetUseLibraryName();
        bool GetUseDbTableName();
        string GetVaultGuid();
        string GetItemGuid();
        string GetRevisionGuid();
        bool IsValidForComparison();
    }
}

/*
 * Groups the sub-parts of one multi-part component, keyed by each sub-part's CurrentPartId slot
 * and kept in slot order. Most part-level members delegate to the lowest-slot sub-part, while
 * UniqueId comes from the highest. Pins and variations are concatenated in slot order. Parameters
 * and footprint are computed on first read and cached. Callers check CanBeAddedAsSubPart before
 * AddSubPart, since a slot can hold only one sub-part. Members that go through PartInfoDef need at
 * least one sub-part.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;
using System.Collections.Generic;
using System.Linq;
using RT_Library;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class MultiPartInfo : Layer3ObjectBase, IPartInfo
    {
        /// <summary>
        /// Sorted by slot number, so Values[0] is the lowest slot and Values.Last() the highest.
        /// </summary>
        private readonly SortedList<int, PartInfo> subParts = new();

        public PartFullDesignatorInfo FullDesignatorInfo { get; }
        private string footprint;
        private IReadOnlyDictionary<string, ParameterInfo> parameters;

        /// <summary>
        /// Cached on first read, including an empty result, so sub-parts added afterwards do not
        /// change it.
        /// </summary>
        public string Footprint => footprint ?? CalculateFootprint();

        /// <summary>
        /// Picks the alphanumerically first non-empty footprint; sub-parts with "SOIC8", "" and
        /// "DIP8" give "DIP8", and with no footprint at all the result is empty.
        /// </summary>
        private string CalculateFootprint()
        {
            //it is possible that not every sub-part has footprint
            PartInfo firstPartInfo = subParts.Values
                .Where(p => !string.IsNullOrEmpty(p.Footprint))
                .OrderBy(p => p.Footprint, AlphaNumericComparatorFast.Instance).FirstOrDefault();
            footprint = firstPartInfo?.Footprint ?? string.Empty;
            return footprint;
        }

        /// <summary>
        /// With no sub-parts the SortedList indexer throws ArgumentOutOfRangeException, and so does
        /// every member that goes through it.
        /// </summary>
        private PartInfo PartInfoDef => subParts.Values[0];
        public Part Part => PartInfoDef.Part;
        public HierarchyPath HierarchyPath => PartInfoDef.HierarchyPath;
        public ProjectData ProjectData => PartInfoDef.ProjectData;
        public bool HasCustomAnnotation => PartInfoDef.HasCustomAnnotation;
        /// <summary>
        /// Unlike the other delegating members, this uses the highest-slot sub-part.
        /// </summary>
        public string UniqueId => subParts.Values.Last().UniqueId;
        public bool IsAlternatePart => PartInfoDef.IsAlternatePart;
        public int ProjectVariantIndex => PartInfoDef.ProjectVariantIndex;

        public MultiPartInfo(Layer3Id id, PartFullDesignatorInfo fullDesignatorInfo) : base(id)
        {
            FullDesignatorInfo = fullDesignatorInfo;
        }

        /// <summary>
        /// Gives the group and each current sub-part a new id.
        /// </summary>
        public override void InitId()
        {
            base.InitId();
            foreach (PartInfo partInfo in subParts.Values)
            {
                partInfo.InitId();
            }
        }

        /// <summary>
        /// Pins are yielded lazily, slot by slot, so the sequence reflects sub-parts present when
        /// it is enumerated.
        /// </summary>
        public IEnumerable<PinInfo> GetPins()
        {
            foreach (PartInfo partInfo in subParts.Values)
            {
                foreach (PinInfo pinInfo in partInfo.GetPins())
                {
                    yield return pinInfo;
                }
            }
        }

        public IEnumerable<Variation> GetVariations()
        {
            foreach (PartInfo partInfo in subParts.Values)
            {
                foreach (Variation variation in partInfo.GetVariations())
                {
                    yield return variation;
                }
            }
        }

        public ParameterInfo GetParameter(string parameterName)
        {
            GetParameters().TryGetValue(parameterName, out ParameterInfo parameter);
            return parameter;
        }

        public IReadOnlyDictionary<string, ParameterInfo> GetParameters()
        {
            // Built once and cached; sub-parts added after the first call are not included.
            return parameters ??= CollectParameters();
        }

        private Dictionary<string, ParameterInfo> CollectParameters()
        {
            // Keys ignore case and the first slot wins: slot 1 "Value"="10k" and slot 2
            // "value"="22k" keep "10k" under "Value".
            var parametersMap = new Dictionary<string, ParameterInfo>(System.StringComparer.OrdinalIgnoreCase);
            foreach (PartInfo partInfo in subParts.Values)
            {
                IReadOnlyDictionary<string, ParameterInfo> partInfoParameters = partInfo.GetParameters();

                foreach (string parameterName in partInfoParameters.Keys)
                {
                    if (!parametersMap.ContainsKey(parameterName))
                    {
                        parametersMap.Add(parameterName, partInfoParameters[parameterName]);
                    }
                }
            }

            return parametersMap;
        }

        public IPartInfo GetOwnerPart()
        {
            return this;
        }

        public IEnumerable<int> GetUsedSlots()
        {
            return subParts.Keys;
        }

        public IEnumerable<PartInfo> GetSubParts()
        {
            return subParts.Values;
        }

        public void AddSubPart(PartInfo subPart)
        {
            // SortedList.Add throws ArgumentException if the slot is already taken.
            subParts.Add(subPart.Part.CurrentPartId, subPart);
        }

        public bool CanBeAddedAsSubPart(PartInfo potentialSubPart)
        {
            // Requires both a free slot and the same design item id as the existing group.
            return IsSlotEmpty(potentialSubPart.Part.CurrentPartId) && HasCorrespondingAttributes(potentialSubPart);
        }

        public bool IsSlotEmpty(int slotToCheckId)
        {
            return !subParts.ContainsKey(slotToCheckId);
        }

        public bool HasCorrespondingAttributes(IPartInfo partToCheck)
        {
            // Compares against the lowest-slot sub-part, ignoring case; on an empty group reading
            // Part throws.
            return string.Equals(Part.SchData.GetDesignItemId(),
                partToCheck.Part.SchData.GetDesignItemId(), System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The remaining library and location queries are answered by the lowest-slot sub-part
        /// alone.
        /// </summary>
        public Point GetDesignatorLocation() => PartInfoDef.GetDesignatorLocation();
        public string GetSourceLibraryName() => PartInfoDef.GetSourceLibraryName();
        public string GetLibraryReference() => PartInfoDef.GetLibraryReference();
        public TLibIdentifierKind GetLibIdentifierKind() => PartInfoDef.GetLibIdentifierKind();
        public string GetLibraryIdentifier() => PartInfoDef.GetLibraryIdentifier();
        public string GetDesignItemId() => PartInfoDef.GetDesignItemId();
        public string GetSymbolReference() => PartInfoDef.GetSymbolReference();
        public bool GetUseLibraryName() => PartInfoDef.GetUseLibraryName();
        public bool GetUseDbTableName() => PartInfoDef.GetUseDbTableName();
        public string GetVaultGuid() => PartInfoDef.GetVaultGuid();
        public string GetItemGuid() => PartInfoDef.GetItemGuid();
        public string GetRevisionGuid() => PartInfoDef.GetRevisionGuid();
        public bool IsValidForComparison() => PartInfoDef.IsValidForComparison();
    }
}

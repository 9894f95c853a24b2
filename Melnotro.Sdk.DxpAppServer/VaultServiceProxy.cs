using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melnotro.Sdk.DxpAppServer.VaultServiceProxy
{
    /// <summary>Base of the vault records as the vault service sends them.</summary>
    public class ALU_Object
    {
        public string GUID { get; set; }
        public string HRID { get; set; }
        public string Description { get; set; }
        public string CreatedByGUID { get; set; }
        public string CreatedByName { get; set; }
        public DateTime CreatedAt { get; set; }
    }

    public class ALU_Tag : ALU_Object
    {
        public string ParentTagGUID { get; set; }
        public string TagFamilyGUID { get; set; }
    }

    public class ALU_Folder : ALU_Object
    {
        public string ParentFolderGUID { get; set; }
        public string FolderTypeGUID { get; set; }
        public bool IsShared { get; set; }
        public string FullPath { get; set; }
        public List<ALU_FolderParameter> FolderParameters { get; set; } = new List<ALU_FolderParameter>();
    }

    public class ALU_FolderParameter : ALU_Object
    {
        public string FolderGUID { get; set; }
        public string DefaultValue { get; set; }
    }

    public class ALU_Item : ALU_Object
    {
        public string ContentTypeGUID { get; set; }
        public string FolderGUID { get; set; }
        public string RevisionNamingSchemeGUID { get; set; }
        public string LifeCycleDefinitionGUID { get; set; }
        /// <summary>GUIDs of the tags (component types) given to the item.</summary>
        public List<string> TagGUIDs { get; set; } = new List<string>();
    }

    public class ALU_ItemRevision : ALU_Object
    {
        public string ItemGUID { get; set; }
        public string ItemHRID { get; set; }
        public string RevisionId { get; set; }
        public List<string> RevisionIdLevels { get; set; } = new List<string>();
        public string AncestorItemRevisionGUID { get; set; }
        public string ContentTypeGUID { get; set; }
        public string FolderGUID { get; set; }
        public string LifeCycleStateGUID { get; set; }
        public string Comment { get; set; }
        public DateTime ReleaseDate { get; set; }
        public bool IsActive { get; set; } = true;
        public List<ALU_ItemRevisionParameter> RevisionParameters { get; set; } = new List<ALU_ItemRevisionParameter>();
    }

    public class ALU_ItemRevisionParameter : ALU_Object
    {
        public string ParameterValue { get; set; }
        public string ParameterTypeGUID { get; set; }
        public string ParameterRealValue { get; set; }
    }

    public class ALU_ItemRevisionLink : ALU_Object
    {
        public string ParentItemRevisionGUID { get; set; }
        public string ChildItemRevisionGUID { get; set; }
        public string ParentVaultGUID { get; set; }
        public string ChildVaultGUID { get; set; }
        public string LinkTypeGUID { get; set; }
        public string Data { get; set; }
        public List<ALU_ItemRevisionLinkParameter> LinkParameters { get; set; } = new List<ALU_ItemRevisionLinkParameter>();
    }

    public class ALU_ItemRevisionLinkParameter : ALU_Object
    {
        public string ParameterValue { get; set; }
    }

    public class ALU_ItemLink : ALU_Object
    {
        public string ParentItemGUID { get; set; }
        public string ChildItemGUID { get; set; }
        public string LinkTypeGUID { get; set; }
        public List<ALU_ItemRevisionLinkParameter> LinkParameters { get; set; } = new List<ALU_ItemRevisionLinkParameter>();
    }

    public class ALU_LifeCycleState : ALU_Object
    {
        public string Color { get; set; }
        public string TextColor { get; set; }
        public string LifeCycleDefinitionGUID { get; set; }
        public string LifeCycleStageGUID { get; set; }
        public bool IsApplicable { get; set; } = true;
        public bool IsInitialState { get; set; }
    }

    public class ALU_RevisionNamingScheme : ALU_Object
    {
        /// <summary>Separator between the item HRID and the revision id, as in "CMP-001-1".</summary>
        public string ItemRevisionSeparator { get; set; } = "-";
        /// <summary>Separator between the levels of a revision id, as in "1.2".</summary>
        public string LevelSeparator { get; set; } = ".";
        /// <summary>One sequence a level: "1-99" (numbers) or "A,B,C" (listed values).</summary>
        public List<string> Levels { get; set; } = new List<string> { "1-999" };
    }

    public class _ALU_TagList : List<ALU_Tag>
    {
    }

    public class _ALU_ItemRevisionList : List<ALU_ItemRevision>
    {
    }

    public class _ALU_LifeCycleStateList : List<ALU_LifeCycleState>
    {
    }

    public class _ALU_SearchItemList : List<ALU_SearchItemBase>
    {
    }

    // ----- raw (legacy) vault search -----

    [JsonConverter(typeof(SearchConditionConverter<ALU_SearchCondition>))]
    public abstract class ALU_SearchCondition
    {
    }

    public class ALU_SearchConditionTerm
    {
        public string Field { get; set; }
        public string Value { get; set; }
    }

    public class ALU_SearchConditionStrictQuery : ALU_SearchCondition
    {
        public ALU_SearchConditionTerm Term { get; set; }
    }

    public class ALU_SearchConditionWildcardQuery : ALU_SearchCondition
    {
        public ALU_SearchConditionTerm Term { get; set; }
    }

    public class ALU_SearchConditionRangeQuery : ALU_SearchCondition
    {
        public string Field { get; set; }
        public double Min { get; set; }
        public double Max { get; set; }
    }

    public enum ALU_SearchConditionOccur
    {
        Must,
        Should,
        MustNot
    }

    public class ALU_SearchConditionBooleanQueryItem
    {
        public ALU_SearchConditionOccur Occur { get; set; }
        public ALU_SearchCondition Item { get; set; }
    }

    public class ALU_SearchConditionBooleanQuery : ALU_SearchCondition
    {
        public List<ALU_SearchConditionBooleanQueryItem> Items { get; set; } = new List<ALU_SearchConditionBooleanQueryItem>();
    }

    public class ALU_RawSearchParams
    {
        public ALU_SearchCondition Condition { get; set; }
        /// <summary>Lines of "field=Asc|Desc"; "&lt;score&gt;" is the relevance.</summary>
        public string SearchOrder { get; set; }
        public int Offset { get; set; }
        public int PageSize { get; set; }
        public bool IncludeFilters { get; set; }
    }

    public class ALU_RawSearchResult
    {
        public _ALU_SearchItemList SearchItems { get; set; }
        public List<ALU_SearchFilterField> Filters { get; set; }
        public int TotalHits { get; set; }
        public string Message { get; set; }
    }

    /// <summary>A found item; the service sends ALU_SearchItem records, read back as such.</summary>
    [JsonConverter(typeof(SearchConditionConverter<ALU_SearchItemBase>))]
    public class ALU_SearchItemBase : ALU_Object
    {
        /// <summary>"Name=Value" texts of the found revision.</summary>
        public List<string> Parameters { get; set; } = new List<string>();
    }

    public class ALU_SearchItem : ALU_SearchItemBase
    {
        public List<ALU_TypedParameter> TypedParameters { get; set; } = new List<ALU_TypedParameter>();
    }

    public class ALU_TypedParameter
    {
        public string ParamName { get; set; }
        public string ParamValue { get; set; }
        public string ParamType { get; set; }
        public string ParamRealValue { get; set; }
    }

    public class ALU_SearchFilterField
    {
        public string Name { get; set; }
        public List<string> Values { get; set; } = new List<string>();
    }

    // ----- where used -----

    public class WhereUsedByItemParams
    {
        public string ItemGuid { get; set; }
        public int Start { get; set; }
        public int Limit { get; set; }
    }

    public class WhereUsedByRevisionParams
    {
        public string RevisionGuid { get; set; }
        public int Start { get; set; }
        public int Limit { get; set; }
    }

    public class WhereUsedRelation
    {
        public string ParentItemGUID { get; set; }
        public string ChildItemGUID { get; set; }
    }
}

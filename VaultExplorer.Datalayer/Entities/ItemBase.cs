using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace VaultExplorer.Datalayer.Entities
{
    /// <summary>
    /// A parameter value of an item revision; RealValue is its number when it has one.
    /// </summary>
    public class SearchParameterInfo
    {
        public SearchParameterInfo(string name, string value, string type)
        {
            Name = name;
            Value = value ?? string.Empty;
            Type = type;
            IsRealValid = double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var real);
            RealValue = real;
        }

        public string Name { get; }
        public string Value { get; }
        /// <summary>The parameter's type GUID; empty for text.</summary>
        public string Type { get; }
        public double RealValue { get; }
        public bool IsRealValid { get; }
    }

    /// <summary>
    /// An item revision found in the vault, as the item grids show it; the vault's own objects
    /// are looked up when asked for.
    /// </summary>
    public class ItemBase
    {
        private readonly IEDMS_Vault vault;

        public ItemBase(IEDMS_Vault vault)
        {
            this.vault = vault;
        }

        public string GUID { get; set; }
        public string HRID { get; set; }
        public string ItemGUID { get; set; }
        public string ItemHRID { get; set; }
        public string ItemName { get; set; }
        public string Comment { get; set; }
        public string Description { get; set; }
        public string ReleaseNotes { get; set; }
        public string State { get; set; }
        public string StateHtmlColor { get; set; }
        public string ComponentType { get; set; }
        public string ContentType { get; set; }
        public string ContentTypeGUID { get; set; }
        public string Folder { get; set; }
        public string FolderGUID { get; set; }
        public string ImagePath { get; set; }
        public DateTime? ReleaseDate { get; set; }
        public string ReleaseDateText => ReleaseDate?.ToString("g", CultureInfo.CurrentCulture) ?? string.Empty;

        public IDictionary<string, SearchParameterInfo> Parameters { get; } = new Dictionary<string, SearchParameterInfo>(StringComparer.OrdinalIgnoreCase);
        public IDictionary<string, SearchParameterInfo> DynamicParameters { get; } = new Dictionary<string, SearchParameterInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The parameters and, where no parameter has its name, the dynamic ones.</summary>
        public IDictionary<string, SearchParameterInfo> AllParameters
            => Parameters.Concat(DynamicParameters.Where(d => !Parameters.ContainsKey(d.Key))).ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase);

        public IULB_Item GetItem() => vault?.ItemByGUID(ItemGUID);

        public IULB_ItemRevision GetRevision() => vault?.ItemRevisionByGUID(GUID);
    }
}

/*
 * Wraps a data-layer item so that a grid can show it, exposing its fields through IGridItem. Each
 * property reads the wrapped model at the moment of access, so the values follow the model rather
 * than a copy. Null-conditional access makes a view model with a null model return null instead of
 * throwing from its properties and its two getters. HRID is taken from the item's revision, not
 * from the model's own HRID. ToString builds a one-line description for diagnostics.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using DXP;
    using VaultExplorer.Common.Interfaces;
    using VaultExplorer.Datalayer.Entities;
    using VaultExplorer.Datalayer.Services.ItemsSearch;

    public class ComponentItemViewModel : IContentTypeGUIDProvider, IGridItem
    {
        /// <summary>
        /// May be null; the constructor does not check it, and every member guards with ?. instead.
        /// </summary>
        private readonly ItemBase model;

        public ComponentItemViewModel(ItemBase model)
        {
            this.model = model;
        }

        public override string ToString()
        {
            // 1000 is only the initial capacity; the builder grows as needed.
            var builder = new StringBuilder(1000);
            builder.Append("Component(Item=").Append(HRID);
            builder.Append(", GUID=").Append(GUID);
            builder.Append(", ItemName=").Append(ItemName);
            builder.Append(", ItemGUID=").Append(ItemGUID);
            builder.Append(", ItemHRID=").Append(ItemHRID);
            builder.Append(", ContentType=").Append(ContentType);
            builder.Append(", ContentTypeGuid=").Append(ContentTypeGUID);
            builder.Append(", Folder=").Append(Folder);
            builder.Append(", FolderGUID=").Append(FolderGUID);
            // From here on, fields are left out when null or empty. The identifying fields above
            // are always labelled, and appending a null string adds nothing after its label.
            if (!String.IsNullOrEmpty(Description))
            {
                builder.Append(", Description=").Append(Description);
            }
            if (!String.IsNullOrEmpty(ReleaseNotes))
            {
                builder.Append(", ReleaseNotes=").Append(ReleaseNotes);
            }
            if (!String.IsNullOrEmpty(ReleaseDateText))
            {
                builder.Append(", ReleaseDate=").Append(ReleaseDateText);
            }
            if (!String.IsNullOrEmpty(ComponentType))
            {
                builder.Append(", ComponentType=").Append(ComponentType);
            }
            if (!String.IsNullOrEmpty(State))
            {
                builder.Append(", State=").Append(State);
            }
            if (!String.IsNullOrEmpty(StateHtmlColor))
            {
                builder.Append(", StateHtmlColor=").Append(StateHtmlColor);
            }
            if (!String.IsNullOrEmpty(Comment))
            {
                builder.Append(", Comment=").Append(Comment);
            }
            if (!String.IsNullOrEmpty(ImagePath))
            {
                builder.Append(", ImagePath=").Append(ImagePath);
            }
            // Lists only parameters whose Value is non-empty, as key=value pairs joined by ';',
            // for example "Params=[Width=5;Height=2]".
            builder.Append(", Params=[")
                   .Append(String.Join(";", Parameters.Where(p => !String.IsNullOrEmpty(p.Value.Value)).Select(p => p.Key + "=" + p.Value.Value)))
                   .Append("]");
            builder.Append(", DynamicParams=[")
                   .Append(String.Join(";", DynamicParameters.Where(p => !String.IsNullOrEmpty(p.Value.Value)).Select(p => p.Key + "=" + p.Value.Value)))
                   .Append("]");
            return builder.ToString();
        }

        public IDictionary<string, SearchParameterInfo> DynamicParameters => model?.DynamicParameters;
        public IDictionary<string, SearchParameterInfo> Parameters => model?.Parameters;
        public string GUID => model?.GUID;
        public string ImagePath => model?.ImagePath;
        public string Comment => model?.Comment;
        public string StateHtmlColor => model?.StateHtmlColor;
        public string State => model?.State;
        public string ComponentType => model?.ComponentType;
        public string ReleaseDateText => model?.ReleaseDateText;
        public string ReleaseNotes => model?.ReleaseNotes;
        public string Description => model?.Description;
        public string FolderGUID => model?.FolderGUID;
        public string Folder => model?.Folder;
        public string ContentTypeGUID => model?.ContentTypeGUID;
        public string ContentType => model?.ContentType;
        public string ItemHRID => model?.ItemHRID;
        public string ItemGUID => model?.ItemGUID;
        public string ItemName => model?.ItemName;
        /// <summary>
        /// Null when either the model or its revision is null.
        /// </summary>
        public string HRID => model?.GetRevision()?.GetHRID();
        public DateTime? ReleaseDate => model?.ReleaseDate;
        /// <summary>
        /// Virtual so that a subclass can mark a row differently; an ordinary item row is never the
        /// last row.
        /// </summary>
        public virtual bool IsLastRow => false;
        public IDictionary<string, SearchParameterInfo> AllParameters => model?.AllParameters;

        public IULB_Item GetItem()
        {
            return model?.GetItem();
        }

        public IULB_ItemRevision GetRevision()
        {
            return model?.GetRevision();
        }
    }
}

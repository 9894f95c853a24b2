/*
 * View model for one grid column, deriving its header, pinning, editability and configurability
 * from the property entries in its IColumnInfo. UpdateFromSourceCore refreshes non-attached
 * metadata from the grid's data source except on the initializing pass. It then rebuilds the set
 * of type ids the column covers and recomputes the bound properties. The messenger handler calls
 * UpdateFromSource again only when a message from this grid's own data source touches one of those
 * types or one of the column's property ids.
 */
namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DevExpress.Xpf.Grid;
using Melnotro.ExtensibleLibraries.DataSource.Messages;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Globalization;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Wpf;


[SuppressMessage("ReSharper", "ExplicitCallerInfoArgument")]
public class EntityGridColumn : ViewModelBase
{
	private string fieldName;
	private string header;
	private FixedStyle fixedStyle;
	private bool canEdit;
	private bool isConfigurable;		

	/// <summary>
	/// Type ids of the column's properties, rebuilt on every update; the message handler checks
	/// incoming type changes against this set.
	/// </summary>
	protected HashSet<Guid> TypeIds { get; } = new HashSet<Guid>();

  public EntityGridColumn(EntityGrid grid, IColumnInfo columnInfo)
    : base(grid.UIService, grid.Messenger, grid.UndoRecorder)
  {
    Grid = grid;
    PropertyName = columnInfo.PropertyName;
    Info = columnInfo;

    // Derived once here because PropertyName never changes after construction.
    FieldName = CollectionHelper.GetIndexerPropertyName(this.PropertyName);
  }
	
	protected EntityGrid Grid { get; }    

  public string PropertyName { get; }

  public IColumnInfo Info { get; private set; }

  protected IReadOnlyHashedCollection<PropertyId, PropertyMetadataEx> Properties => Info.Properties;

  public ColumnSettings ColumnSettings => Info.Settings;

  public string FieldName
	{
    get { return fieldName; }
    private set { SetAndNotify(ref fieldName, value); }
  }

  public string Header
	{
    get { return header; }
    private set { SetAndNotify(ref header, value); }
  }

  public FixedStyle Fixed
	{
    get { return fixedStyle; }
    private set { SetAndNotify(ref fixedStyle, value); }
  }

  public bool CanEdit
	{
    get { return canEdit; }
    private set { SetAndNotify(ref canEdit, value); }
  }

  public bool IsConfigurable
	{
    get { return isConfigurable; }
    private set { SetAndNotify(ref isConfigurable, value); }
  }
    

	protected override void UpdateFromSourceCore(bool initializing)
	{
		base.UpdateFromSourceCore(initializing);

		// On later updates, each entry whose metadata is not attached metadata gets the data
		// source's current metadata for the same id. Attached metadata is left as it is.
		if (!initializing)
		{
			foreach (var ep in Properties)
			{
				if (ep.Metadata != null && !(ep.Metadata is IAttachedPropertyMetadata))
				{
					ep.Metadata = Grid.DataSource.GetTypeProperty(ep.Metadata.Id);
				}
			}
		}

		// Cleared first so ids of properties no longer present don't linger; entries with no
		// metadata or an empty type id add nothing.
		TypeIds.Clear();
		foreach (var ep in Properties)
		{
			var type = ep.Metadata?.Id.TypeId ?? Guid.Empty;

			if (!type.Equals(Guid.Empty))
			{
				TypeIds.Add(type);
			}
		}

		// The first entry with metadata supplies the header, and the first entry with visual
		// metadata decides configurability.
		var metadata = Properties.Where(ep => ep.Metadata != null).Select(ep => ep.Metadata).FirstOrDefault();
		var visual = Properties.Where(ep => ep.VisuaMetadata != null).Select(ep => ep.VisuaMetadata).FirstOrDefault();

		Header = metadata.ActualDisplayName;
				
		// The first pin style other than None wins; if there is none, this falls back to the
		// enum's default value.
		Fixed = Properties.Where(ep => ep.VisuaMetadata != null && ep.VisuaMetadata.Fixed != FixedStyle.None).Select(ep => ep.VisuaMetadata.Fixed).FirstOrDefault();

		// The column is editable if at least one entry has metadata that is not read-only.
		CanEdit = Properties.Any(ep => ep.Metadata != null && !ep.Metadata.IsReadOnly);

		// With no visual metadata on any entry, the column counts as configurable.
		IsConfigurable = visual != null
			? visual.IsConfigurable
			: true;
		
  }

	protected override void SubscribeMessenger()
	{
		base.SubscribeMessenger();		
		Messenger.Register<ExtensibleLibrariesDataSourceAggregatedMessage>(this, OnExtensibleLibrariesDataSourceAggregatedMessage);				
	}

	protected override void UnsubscribeMessenger()
	{
		base.UnsubscribeMessenger();

		Messenger.Unregister<ExtensibleLibrariesDataSourceAggregatedMessage>(this, OnExtensibleLibrariesDataSourceAggregatedMessage);
	}	

	private void OnExtensibleLibrariesDataSourceAggregatedMessage(ExtensibleLibrariesDataSourceAggregatedMessage message)
	{
		// Messages from other data sources are ignored.
		if (message.Sender != Grid.DataSource)
		{
			return;
		}

		// Refreshes on a type change or property-collection change for any id in TypeIds, or on a
		// metadata change for any of the column's property ids.
		if(TypeIds.Any(tid => message.GetTypeMessages<TypeChangedMessage>().ContainsKey(tid) || message.GetTypeMessages<TypePropertyCollectionChangedMessage>().ContainsKey(tid)) ||
			Properties.Where(ep => ep.Metadata != null).Any(ep => message.GetPropertyMessages<PropertyMetadataChangedMessage>().ContainsKey(ep.Metadata.Id)))
		 {
			UpdateFromSource();
		}
	}
}
}

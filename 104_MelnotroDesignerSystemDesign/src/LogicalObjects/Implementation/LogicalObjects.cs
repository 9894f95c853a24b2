/*
 * Defines the root document and the shared container base for logical objects.
 * LogicalObjectContainer keeps children in one list per LogicalObjectKind, checks each kind before
 * storing it, and sets or clears the child's Owner, so an added object must be removed before
 * another container can take it. LogicalDocument accepts modules, power ports, connections and
 * conflicts through typed wrappers over that base. It also keeps a separate id-to-object index and
 * a counter for new ids; SetMaxObjectId must run after objects are registered and before
 * GenObjectId hands out ids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading;
using Melnotro.Designer.SystemDesign.Common;
using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Melnotro.Designer.SystemDesign.ExternalData;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.IO.IntFiles.SerializableContainers;
using Melnotro.Designer.SystemDesign.Ldb;
using Melnotro.Designer.SystemDesign.Logging;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Masters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.ResourceCatalogs;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Interfaces;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation
{
	public class LogicalDocument : ParametrizedObject, IContainer<Module>, IContainer<PowerPort>, IContainer<LogicalConnection>, IConflictContainer, IContainer<ConflictBase>
	{
		/// <summary>
		/// Shared by every LogicalDocument in the process and incremented atomically in the
		/// constructor, so documents get 1, 2, 3 in creation order, independent of the Id passed
		/// in.
		/// </summary>
		private static int documentIdCounter;

		private IDocumentContext context;

		/// <summary>
		/// Document-wide index from Id to object, separate from the per-kind child lists; only
		/// RegisterObjectInDocument and UnregisterObjectFromDocument change it.
		/// </summary>
		private readonly Dictionary<int, BaseLogicalObject> flattenObjectList =
			new Dictionary<int, BaseLogicalObject>();

		/// <summary>
		/// Last id handed out by GenObjectId, seeded by SetMaxObjectId.
		/// </summary>
		private int maxObjectId;

		public LogicalDocument(int id)
			: base(id)
		{
			DocumentId = Interlocked.Increment(ref documentIdCounter);
		}

		public override LogicalObjectKind Kind => LogicalObjectKind.Document;

		public int DocumentId { get; }

		public String UniqueId { get; set; }

		public String FileName { get; set; }

		public IDocumentContext Context
		{
			get { return context; }
			set
			{
				if (context == value)
					return;
				context = value;
			}
		}

		public ICommandContext CommandContext => Context?.CommandContext;

		public IEnumerable<BaseLogicalObject> DocumentObjects => flattenObjectList.Values;

		public BaseLogicalObject FindItemById(int id)
		{
			BaseLogicalObject obj;
			// Returns null for an unknown id; GetItemById is the throwing variant.
			return flattenObjectList.TryGetValue(id, out obj) ? obj : null;
		}

		public BaseLogicalObject GetItemById(int id)
		{
			BaseLogicalObject obj = FindItemById(id);
			if (obj == null)
				throw new KeyNotFoundException(string.Format("Item not found: {0}", id));
			return obj;
		}

		public void RegisterObjectInDocument(BaseLogicalObject obj)
		{
			// Dictionary.Add throws ArgumentException if an object with the same Id is already
			// registered, so each object may be registered only once.
			flattenObjectList.Add(obj.Id, obj);
		}

		public void UnregisterObjectFromDocument(BaseLogicalObject obj)
		{
			flattenObjectList.Remove(obj.Id);
		}

		public void SetMaxObjectId()
		{
			// Example: registered ids 3, 7 and 12 give 12, so the next GenObjectId returns 13; an
			// empty index resets the counter to 0, so the first new id is 1.
			maxObjectId = flattenObjectList.Any() ? flattenObjectList.Keys.Max() : 0;
		}

		public int GenObjectId()
		{
			// If SetMaxObjectId was not called after loading, a generated id can equal a
			// registered one, and RegisterObjectInDocument then throws.
			return Interlocked.Increment(ref maxObjectId);
		}

		protected override bool IsItemKindSupported(LogicalObjectKind kind)
		{
			// Kinds accepted as direct children; the inherited AddItem throws
			// NotSupportedException for any other kind unless that kind is single-supported.
			return base.IsItemKindSupported(kind) || kind.InSet(LogicalObjectKind.Module, LogicalObjectKind.PowerPort,
					   LogicalObjectKind.LogicalConnection, LogicalObjectKind.Conflict);
		}

	    #region IContainer<Module>

	    public void AddItem(Module item)
	    {
	        // The cast picks the untyped base overload; calling AddItem(item) here would bind back
	        // to this method and recurse.
	        AddItem((BaseLogicalObject) item);
	    }

	    public void RemoveItem(Module item)
	    {
	        RemoveItem((BaseLogicalObject) item);
	    }

	    public void AddRange(IEnumerable<Module> items)
	    {
	        // x is typed Module, so the call binds to the Module overload. Items are added one at
	        // a time, so an exception partway leaves the earlier items added.
	        items.Foreach((x) => AddItem(x));
	    }

	    /// <summary>
	    /// Lazy view over the live per-kind list; adding or removing modules while enumerating it
	    /// throws InvalidOperationException.
	    /// </summary>
	    public IEnumerable<Module> Modules => GetItems(LogicalObjectKind.Module).Cast<Module>();

	    IEnumerable<Module> IContainer<Module>.Items => Modules;

	    #region // For internal use

	    public int ModuleCount => ItemCount(LogicalObjectKind.Module);

	    public Module GetModule(int index) => (Module)GetItem(LogicalObjectKind.Module, index);

	    #endregion

	    #endregion

	    #region IContainer<PowerPort>

	    public void AddItem(PowerPort item)
	    {
	        AddItem((BaseLogicalObject)item);
	    }

	    public void RemoveItem(PowerPort item)
	    {
	        RemoveItem((BaseLogicalObject)item);
	    }

	    public void AddRange(IEnumerable<PowerPort> items)
	    {
	        items.Foreach((x) => AddItem(x));
	    }

	    public IEnumerable<PowerPort> PowerPorts => GetItems(LogicalObjectKind.PowerPort).Cast<PowerPort>();

	    IEnumerable<PowerPort> IContainer<PowerPort>.Items => PowerPorts;

	    #endregion

	    #region IContainer<Connection>

	    public void AddItem(LogicalConnection item)
	    {
	        AddItem((BaseLogicalObject)item);
	    }

	    public void RemoveItem(LogicalConnection item)
	    {
	        RemoveItem((BaseLogicalObject)item);
	    }

	    public void AddRange(IEnumerable<LogicalConnection> items)
	    {
	        items.Foreach((x) => AddItem(x));
	    }

	    public IEnumerable<LogicalConnection> Connections => GetItems(LogicalObjectKind.LogicalConnection).Cast<LogicalConnection>();

        IEnumerable<LogicalConnection> IContainer<LogicalConnection>.Items => Connections;

	    #region // For internal use

	    public int ConnectionCount => ItemCount(LogicalObjectKind.LogicalConnection);

	    public LogicalConnection GetConnection(int index) => (LogicalConnection) GetItem(LogicalObjectKind.LogicalConnection, index);

	    #endregion

	    #endregion

	    #region IContainer<ConflictBase>

	    public void AddItem(ConflictBase item)
	    {
	        AddItem((BaseLogicalObject) item);
	    }

	    public void RemoveItem(ConflictBase item)
	    {
	        RemoveItem((BaseLogicalObject)item);
	    }

	    public void AddRange(IEnumerable<ConflictBase> items)
	    {
	        items.Foreach((x) => AddItem(x));
	    }

	    public IEnumerable<ConflictBase> Conflicts => GetItems(LogicalObjectKind.Conflict).Cast<ConflictBase>();

	    IEnumerable<ConflictBase> IContainer<ConflictBase>.Items => Conflicts;

	    #region // For internal use

	    public ConflictBase FindConflictByObject(BaseLogicalObject obj)
	    {
	        // Linear scan that returns the first conflict whose Object is obj under ==, or null
	        // when none matches.
	        return Conflicts.FirstOrDefault(conflicts => conflicts.Object == obj);
	    }

        public int ConflictCount => ItemCount(LogicalObjectKind.Conflict);

	    public ConflictBase GetConflict(int index) => (ConflictBase)GetItem(LogicalObjectKind.Conflict, index);

	    #endregion
	    #endregion

	    #region BaseLogicalObject Overrides

	    public override void Assign(BaseLogicalObject source, Func<int> getId)
	    {
	        // Documents cannot be copied through Assign; any call throws NotImplementedException.
	        throw new NotImplementedException("Assign");
	    }

	    protected override BaseLogicalObject CreateClone(int id) => new LogicalDocument(id);

	    #endregion
	}

	public abstract class LogicalObjectContainer : BaseLogicalObject, IContainer
	{
		/// <summary>
		/// Child lists keyed by kind. A list is created on the first add of its kind and stays in
		/// the dictionary even after it is emptied.
		/// </summary>
		private readonly Dictionary<LogicalObjectKind, List<BaseLogicalObject>> items =
			new Dictionary<LogicalObjectKind, List<BaseLogicalObject>>();

		public LogicalObjectContainer(int id)
			: base(id)
		{
		}

		protected abstract bool IsItemKindSupported(LogicalObjectKind kind);

		/// <summary>
		/// Lets a subclass accept a kind only while no item of that kind is present; the default
		/// accepts no kind this way.
		/// </summary>
		protected virtual bool IsItemKindSingleSupported(LogicalObjectKind kind) => false;

		#region Private Members (внутренние методы)
		private void AddItemToStorage(BaseLogicalObject item)
		{
			GetOrCreateItemList(item.Kind).Add(item);
		}

		private void RemoveItemFromStorage(BaseLogicalObject item)
		{
			GetItemList(item.Kind).Remove(item);
		}

		/// <summary>
		/// Returns silently when the kind is allowed. A single-supported kind passes only while its
		/// count is zero, so a second item throws ArgumentOutOfRangeException, and any other kind
		/// throws NotSupportedException.
		/// </summary>
		private void CheckAddItem(BaseLogicalObject item)
		{
			if (IsItemKindSupported(item.Kind))
				return;
			if (IsItemKindSingleSupported(item.Kind))
			{
				int i = ItemCount(item.Kind);
				if (i == 0)
					return;
				throw new ArgumentOutOfRangeException(string.Format("Only one item of kind {0} can be added.", item.Kind));
			}
			throw new NotSupportedException("Kind");
		}
        #endregion

		#region IContainer Members (стандартные методы IContainer (часть 1))

		public void AddItem(BaseLogicalObject item)
		{
			// Adding an item this container already owns is a no-op, so no duplicate enters the
			// list.
			if (item.Owner == this)
			{
				return;
			}
			if (item.Owner != null)
			{
				throw new Exception("Object has Owner already");
			}
			// Because the check runs before storing and setting Owner, a rejected item leaves both
			// the list and its Owner unchanged.
			CheckAddItem(item);
			AddItemToStorage(item);
			PrivateSetter.SetOwner(item, this);
		}

	    public void AddRange(IEnumerable<BaseLogicalObject> items)
	    {
	        items.Foreach(x => AddItem(x));
	    }

	    public void RemoveItem(BaseLogicalObject item)
		{
			// Items not owned by this container are ignored, so a second removal does nothing.
			if (item.Owner != this)
				return;
			RemoveItemFromStorage(item);
			PrivateSetter.SetOwner(item, null);
		}

		#endregion

		#region Accessors (вспомогательные внутренние методы доступа к items)
		private List<BaseLogicalObject> GetItemList(LogicalObjectKind objectKind)
		{
			List<BaseLogicalObject> localItems;
			return items.TryGetValue(objectKind, out localItems) ? localItems : null;
		}

		private List<BaseLogicalObject> GetOrCreateItemList(LogicalObjectKind objectKind)
		{
			List<BaseLogicalObject> localItems = GetItemList(objectKind);
			if (localItems == null)
			{
				localItems = new List<BaseLogicalObject>();
				items.Add(objectKind, localItems);
			}
			return localItems;
		}
        #endregion

		#region IContainer Members (стандартные методы IContainer (часть 2))

		public int ItemCount(LogicalObjectKind objectKind)
		{
			List<BaseLogicalObject> localItems = GetItemList(objectKind);
			return localItems?.Count ?? 0;
		}

		public BaseLogicalObject GetItem(LogicalObjectKind objectKind, int index)
		{
			List<BaseLogicalObject> localItems = GetItemList(objectKind);
			// Throws ArgumentOutOfRangeException for an index outside 0 to ItemCount minus 1.
			return localItems[index];
		}

		public IReadOnlyList<BaseLogicalObject> GetItems(LogicalObjectKind objectKind)
		{
			// Returns the stored list itself, typed read-only, so it reflects later adds and
			// removes; a kind never added yields an empty list instead of null.
			IReadOnlyList<BaseLogicalObject> localItems = GetItemList(objectKind);
			return localItems ?? CollectionHelper.GetEmptyList<BaseLogicalObject>();
		}

		public virtual IEnumerable<BaseLogicalObject> GetItems()
		{
			// Flattens all kinds into one sequence. The order of kinds follows dictionary
			// enumeration, and within each kind items keep insertion order.
			return items.SelectMany(x => x.Value);
		}

        /// <summary>
        /// Clears the list and resets the items' Owner, so cleared items no longer report this
        /// container as owner.
        /// </summary>
        public void ClearItems(LogicalObjectKind objectKind)
        {
            var xitems = GetItemList(objectKind);
            // ToList makes a copy, and the loop enumerates that copy rather than the stored list.
            xitems?.ToList().ForEach(x => PrivateSetter.SetOwner(x, null));
            xitems?.Clear();
        }
        #endregion
    }
}

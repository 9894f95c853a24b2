/*
 * A module that holds functional blocks, components and module entries as children, each through
 * typed wrappers over the inherited untyped container calls. It also carries an ExternalDataSource
 * and an entry-to-pin map, both created with the module and never replaced because their
 * properties are get-only. Assign copies the scalar fields and the contents of the source into a
 * fresh Module made by CreateClone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.HistoryMessages;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Masters;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.ResourceCatalogs;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules
{
	public class Module : ParametrizedObject, IContainer<FunctionalBlock>, IContainer<Component>, IContainer<ModuleEntry>, ExternalData.IExternalDataConsumer, IEntryPinMapHolder
	{
		/// <summary>
		/// Get-only, so Assign fills it through ExternalDataSource.Assign rather than swapping the
		/// reference.
		/// </summary>
		public ExternalDataSource Source { get; } = new ExternalDataSource();
		/// <summary>
		/// Concrete type visible only inside the assembly; outside callers reach it as IEntryPinMap
		/// through IEntryPinMapHolder.
		/// </summary>
		internal EntryPinMap<ModuleEntry> EntryPinMap { get; } = new EntryPinMap<ModuleEntry>();


		public Module(int id) : base(id)
		{
		}

		public override LogicalObjectKind Kind => LogicalObjectKind.Module;

		public string Designator { get; set; }

		public string Title { get; set; }

		public bool IsSystem { get; set; }

        IEntryPinMap IEntryPinMapHolder.EntryPinMap => EntryPinMap;

        protected override bool IsItemKindSupported(LogicalObjectKind kind)
		{
			// Adds the three child kinds to those the base accepts; the inherited AddItem rejects
			// any other kind.
			return base.IsItemKindSupported(kind) || kind.InSet(LogicalObjectKind.FunctionalBlock, LogicalObjectKind.Component, LogicalObjectKind.ModuleEntry);
		}

	    #region IContainer<FunctionalBlock>

	    public void AddItem(FunctionalBlock item)
	    {
	        // The cast reaches the untyped base overload; without it the call would bind to this
	        // method again.
	        AddItem((BaseLogicalObject)item);
	    }

	    public void RemoveItem(FunctionalBlock item)
	    {
	        RemoveItem((BaseLogicalObject)item);
	    }

	    public void AddRange(IEnumerable<FunctionalBlock> items)
	    {
	        items.Foreach((x) => AddItem(x));
	    }

	    public IEnumerable<FunctionalBlock> FunctionalBlocks => GetItems(LogicalObjectKind.FunctionalBlock).Cast<FunctionalBlock>();

	    IEnumerable<FunctionalBlock> IContainer<FunctionalBlock>.Items => FunctionalBlocks;

	    // For internal use

	    public int FunctionalBlockCount => ItemCount(LogicalObjectKind.FunctionalBlock);

	    public FunctionalBlock GetFunctionalBlock(int index) => (FunctionalBlock)GetItem(LogicalObjectKind.FunctionalBlock, index);

	    #endregion

	    #region IContainer<Component>

	    public void AddItem(Component item)
	    {
	        AddItem((BaseLogicalObject)item);
	    }

	    public void RemoveItem(Component item)
	    {
	        RemoveItem((BaseLogicalObject)item);
	    }

	    public void AddRange(IEnumerable<Component> items)
	    {
	        items.Foreach((x) => AddItem(x));
	    }


	    /// <summary>
	    /// Evaluated lazily over the live list, so it also sees components added after the property
	    /// is read.
	    /// </summary>
	    public IEnumerable<Component> Components => GetItems(LogicalObjectKind.Component).Cast<Component>();

        IEnumerable<Component> IContainer<Component>.Items => Components;

	    // For internal use

	    public int ComponentCount => ItemCount(LogicalObjectKind.Component);

	    public Component GetComponent(int index) => (Component)GetItem(LogicalObjectKind.Component, index);

	    #endregion

	    #region IContainer<ModuleEntry>

	    public void AddItem(ModuleEntry item)
	    {
	        AddItem((BaseLogicalObject)item);
	    }

	    public void RemoveItem(ModuleEntry item)
	    {
	        RemoveItem((BaseLogicalObject)item);
	    }

	    public void AddRange(IEnumerable<ModuleEntry> items)
	    {
	        items.Foreach((x) => AddItem(x));
	    }
        
	    public IEnumerable<ModuleEntry> Entries => GetItems(LogicalObjectKind.ModuleEntry).Cast<ModuleEntry>();

        IEnumerable<ModuleEntry> IContainer<ModuleEntry>.Items => Entries;

	    // For internal use

	    public int EntryCount => ItemCount(LogicalObjectKind.ModuleEntry);

	    public ModuleEntry GetEntry(int index) => (ModuleEntry)GetItem(LogicalObjectKind.ModuleEntry, index);

	    #endregion

	    #region BaseLogicalObject Overrides

	    public override void Assign(BaseLogicalObject source, Func<int> getId)
		{
			// Runs the base copy first, then copies the Module fields; the cast throws
			// InvalidCastException if source is not a Module.
			base.Assign(source, getId);
			Module src = (Module) source;
			Designator = src.Designator;
			Title = src.Title;
			IsSystem = src.IsSystem;
            Source.Assign(src.Source);
		}

		protected override BaseLogicalObject CreateClone(int id) => new Module(id);

		#endregion
	}
}

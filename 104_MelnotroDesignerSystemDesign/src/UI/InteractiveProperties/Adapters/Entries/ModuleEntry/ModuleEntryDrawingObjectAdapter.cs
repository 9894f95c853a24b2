/*
 * Exposes a module entry's properties to the properties panel: designator, entry type, pin count,
 * its number within the module, the system flag, its addresses and mated parts, and a pin-mapping
 * action. Reads go straight to the entry's logical object. Edits go through property-change
 * commands or, for mapping, a mate-pins command run on the document's command context. Addresses
 * and mated parts are rebuilt from PhysicalConnectionWrapperFactory on each call, while one lazily
 * created BookmarkManager is handed to every mated-part adapter so that detail-view choices
 * survive those rebuilds.
 */
using System;
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.ModuleEntry
{
    public class ModuleEntryDrawingObjectAdapter : ParametrizedObjectAdapter<ModuleEntryDocumentItem>, IModuleEntryDrawingObject
    {
        private readonly ModuleEntryDocumentItem item;
        private readonly LinkedPropertyDocumentItem designatorProperty;
        private BookmarkManager<LogicalObjects.Implementation.Components.Component> bookmarkManager;

        protected BookmarkManager<LogicalObjects.Implementation.Components.Component> BookmarkManager
        {
            get
            {
                // Created on first use and then kept for the adapter's lifetime.
                return this.bookmarkManager ?? (this.bookmarkManager = new BookmarkManager<LogicalObjects.Implementation.Components.Component>());
            }
        }

        public ModuleEntryDrawingObjectAdapter(ModuleEntryDocumentItem entry, DrawingDocumentAdapter document) : base(entry, entry.LogicalObject, document)
        {
            this.item = entry;
            designatorProperty = GetLinkedProperty("Designator");
        }

        public ILinkedPropertySource GetDesignator()
        {
            // The cast requires the base to return a LinkedPropertySourceAdapter of exactly this
            // generic type; setting DefinedDesignator as the set expression sends edits there.
            var linkedPropertySource = (LinkedPropertySourceAdapter<ModuleEntryDocumentItem, LogicalObjects.Implementation.Modules.ModuleEntry>)GetLinkedPropertySource<LogicalObjects.Implementation.Modules.ModuleEntry>(designatorProperty);
            linkedPropertySource.CustomSource = this.Model.LogicalObject;
            linkedPropertySource.SourceCustomSetExpression = x => x.DefinedDesignator;
            return linkedPropertySource;
        }

        public EntryType GetEntryType()
        {
            return item.LogicalObject.EntryType;
        }

        public void SetEntryType(EntryType entryType)
        {
            ExecutePropertyChangeCommand(builder => builder.ChangeEntryType(item, entryType));
        }

        public int GetNumberOfPins()
        {
            return item.LogicalObject.GetPins().Count();
        }

        public int GetEntryNumber()
        {
            // Entries are ranked by Id, so the number is a 1-based position: with entry Ids 5, 9
            // and 12, the entry with Id 9 gets 2. A parent that is not a module yields 0, and so
            // does an entry missing from the list, since IndexOf returns -1.
            var entries = (item.Parent as ModuleDocumentItem)?.LogicalObject.Entries.OrderBy(m => m.Id).ToArray();
            return entries != null ? Array.IndexOf(entries, item.LogicalObject) + 1 : 0;
        }

        public bool GetIsSystem()
        {
            return item.LogicalObject.IsSystem;
        }

        public void SetIsSystem(bool isSystem)
        {
            this.ExecutePropertyChangeCommand(item,
                 entry => entry.LogicalObject.IsSystem,
                 isSystem);
        }

        public bool CanChangeIsSystem()
        {
            // The system flag can only be changed while the entry is not connected.
            return !item.LogicalObject.IsConnected();
        }

       

        public IDrawingObjectAddress[] GetAddresses()
        {

            // Without a logical object or a document there is nothing to query, so an empty array
            // is returned.
            if (item.LogicalObject == null || item.Document == null)
                return new IDrawingObjectAddress[0];

            return PhysicalConnectionWrapperFactory.GetEntryAddresses(item.LogicalObject, this.ComponentCompositionService, item.Document.Context).Select(wrapper => new DrawingObjectAddressAdapter(wrapper)).Cast<IDrawingObjectAddress>().ToArray();
        }

        public IDrawingObjectMatedPartMap[] GetMatedParts()
        {
            if (item.LogicalObject != null && item.Document != null)
            {
                // Passes the shared BookmarkManager so bookmarks set through earlier adapters
                // still apply as long as the same Component objects are involved.
                var matedPartsAdapterParams = new MatedPartsAdapterParams(this.BookmarkManager, PropertyCommandService, Model.Document.Context);
                return MattedPartsGrouper.GroupParts(PhysicalConnectionWrapperFactory.GetEntryConnections(item.LogicalObject, this.ComponentCompositionService, item.Document.Context), item.LogicalObject?.Connection, item, matedPartsAdapterParams);
            }
            else
            {
                return new IDrawingObjectMatedPartMap[0];
            }
        }

        public void MapPins(IDrawingObjectMatedPartMap selectedMatedPartMap, PinMappingType mappingType)
        {
            // Only DrawingObjectMatedPartsAdapter instances are accepted, and any other map type
            // throws InvalidCastException. This local shadows the item field.
            var item = (DrawingObjectMatedPartsAdapter) selectedMatedPartMap;

            var command =
                    LogicalObjects.Editing.ConnectionEditing.PhysicalConnectionEditor.GetMatePinsCommand(
                        PropertyCommandService,
                        item.FromPins,
                        item.ToPins, 
                        mappingType
                    );
            // Nothing runs when the command builder returns null, and nothing runs when there is
            // no document.
            if (command != null)
            {
                this.Document?.CommandContext.Execute(command);
            }
        }

        public override ObjectType GetPrimitiveType()
        {
            return ObjectType.ModuleEntry;
        }
    }
}

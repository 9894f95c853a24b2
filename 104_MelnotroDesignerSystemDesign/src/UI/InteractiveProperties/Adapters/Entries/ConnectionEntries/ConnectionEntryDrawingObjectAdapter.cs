/*
 * Adapts a connection point document item and its logical connection entry to the property-panel
 * interface. Getters read the logical entry held in Model.LogicalObject. Setters and the part
 * operations go through ExecutePropertyChangeCommand or through editor helpers that run commands
 * on the document's command context. Addresses and mated parts are built from wrappers returned by
 * PhysicalConnectionWrapperFactory. A lazily created bookmark manager is shared with the
 * mated-part adapters.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands.CommandBuilders;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Text;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.Types;
using Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper;
using Rt_SystemDesign;
using BaseEntry = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries.BaseEntry;
using Connection = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections.Connection;
using Expression = System.Linq.Expressions.Expression;
using Pin = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin;
using LinkedPropertyDocumentItem = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.LinkedPropertyDocumentItem;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.ConnectionEntries
{
    public class ConnectionEntryDrawingObjectAdapter : ParametrizedObjectAdapter<ConnectionPointDocumentItem>,
        IConnectionEntryDrawingObject
    {
        /// <summary>
        /// The designator's linked property is looked up once, by name, when the adapter is
        /// constructed.
        /// </summary>
        private readonly LinkedPropertyDocumentItem designatorProperty;
        private BookmarkManager<Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Component> bookmarkManager;

        public ConnectionEntryDrawingObjectAdapter(ConnectionPointDocumentItem point, DrawingDocumentAdapter document)
            : base(point, point.LogicalObject, document)
        {
            designatorProperty = GetLinkedProperty("Designator");
        }

        /// <summary>
        /// The manager is created on first access, and that same instance is passed to every later
        /// GetMatedParts call.
        /// </summary>
        protected BookmarkManager<Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Component> BookmarkManager => bookmarkManager ?? (bookmarkManager = new BookmarkManager<Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Component>());

        public override ObjectType GetPrimitiveType()
        {
            return ObjectType.ConnectionEntry;
        }

        public ILinkedPropertySource GetDesignator()
        {
            // The cast assumes the base method returns this concrete adapter type. The source is
            // then pointed at the logical entry and its DefinedDesignator member.
            var source = (LinkedPropertySourceAdapter<ConnectionPointDocumentItem, ConnectionEntry>)GetLinkedPropertySource<ConnectionEntry>(designatorProperty);
            source.CustomSource = Model.LogicalObject;
            source.SourceCustomSetExpression = x => x.DefinedDesignator;
            return source;
        }

        public bool GetIsSystem()
        {
            return Model.LogicalObject.IsSystem;
        }

        public void SetIsSystem(bool isSystem)
        {
            ExecutePropertyChangeCommand(Model, entry => entry.LogicalObject.IsSystem, isSystem);
        }

        /// <summary>
        /// IsSystem may be changed only while the entry has no mated entry.
        /// </summary>
        public bool CanChangeIsSystem()
        {
            return Model.LogicalObject.MatedEntry == null;
        }

        public EntryType GetEntryType()
        {
            return Model.LogicalObject.EntryType;
        }

        public void SetEntryType(EntryType entryType)
        {
            // Without a logical entry the call is ignored; otherwise the change goes through the
            // builder's ChangeEntryType.
            if (Model.LogicalObject != null)
            {
                ExecutePropertyChangeCommand(builder => builder.ChangeEntryType(Model, entryType));
            }
        }

        public int GetNumberOfPins()
        {
            var pins = EntryHelper.GetPins(Model.LogicalObject);
            // A null pin sequence counts as zero pins.
            return pins?.Count() ?? 0;
        }

        public int GetEntryNumber()
        {
            // The result is the entry's 1-based position among a compound connection's entries.
            // For example, the third entry in Entries returns 3. When the entry is not found, the
            // total entry count is returned. A connection that is not compound gives 0.
            var compoundConnection = Model.ConnectionGroup.LogicalConnection as CompoundConnection;
            if (compoundConnection != null)
            {
                int i = 0;
                foreach (ConnectionEntry entry in compoundConnection.Entries)
                {
                    ++i;
                    if (entry == Model.LogicalObject)
                    {
                        return i;
                    }
                }
                return i;
            }
            return 0;
        }

        public IDrawingObjectAddress[] GetAddresses()
        {
            // Without a logical entry or a document, an empty array is returned rather than null.
            if (Model.LogicalObject == null || Model.Document == null)
                return new IDrawingObjectAddress[0];

            // Each wrapper is turned into a DrawingObjectAddressAdapter and exposed through the
            // interface type.
            return PhysicalConnectionWrapperFactory.GetEntryAddresses(Model.LogicalObject, ComponentCompositionService, Model.Document.Context).ToArray().Select(wrapper=>new DrawingObjectAddressAdapter(wrapper)).Cast<IDrawingObjectAddress>().ToArray();
        }

        public IDrawingObjectMatedPartMap[] GetMatedParts()
        {
            if (Model.LogicalObject == null || Model.Document == null)
                return new IDrawingObjectMatedPartMap[0];

            // The parameters carry the shared bookmark manager, the command service and the
            // document context to the grouped part adapters.
            var matedPartsAdapterParams = new MatedPartsAdapterParams(BookmarkManager, this.PropertyCommandService, this.Model.Document.Context);

            // The entry's connections are grouped against the model's logical connection and the
            // model itself.
            return MattedPartsGrouper.GroupParts(PhysicalConnectionWrapperFactory.GetEntryConnections(Model.LogicalObject, ComponentCompositionService, Model.Document.Context).ToArray(), Model.LogicalConnection, Model, matedPartsAdapterParams);
        }

        public void MapPins(IDrawingObjectMatedPartMap selectedMatedPartMap, PinMappingType mappingType)
        {
            // The map must be a DrawingObjectMatedPartsAdapter, such as those from GetMatedParts;
            // any other implementation throws InvalidCastException here.
            var matedPartsAdapter = (DrawingObjectMatedPartsAdapter) selectedMatedPartMap;
            var mateCommand = Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing.PhysicalConnectionEditor.GetMatePinsCommand(PropertyCommandService, matedPartsAdapter.FromPins, matedPartsAdapter.ToPins, mappingType);
            // A null command is skipped, and the null-conditional on Document also skips execution
            // when there is no document.
            if (mateCommand != null)
            {
                Document?.CommandContext.Execute(mateCommand);
            }
        }

        public string GetPart()
        {
            return EntryHelper.GetPartsComments(Model.LogicalObject, false);
        }

        public void AddPartToEntry()
        {
            // With no document there is no command context, so the call does nothing.
            if (Document == null)
                return;

            Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing.LogicalConnectionEditorEx.AddPartToEntry(this.Model.LogicalObject, this.PropertyCommandService, this.Document.CommandContext);
        }

        public void RemovePartFromEntry()
        {
            // The same guard as AddPartToEntry applies here.
            if (Document == null)
                return;

            Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing.LogicalConnectionEditorEx.RemovePartFromEntry(Model.LogicalObject, this.PropertyCommandService, this.Document.CommandContext);
        }
    }
}

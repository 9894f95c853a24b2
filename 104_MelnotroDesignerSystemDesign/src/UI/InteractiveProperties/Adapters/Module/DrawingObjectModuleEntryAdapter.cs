/*
 * Adapts a module entry document item for property editing: designator and its visibility, entry
 * type, mating, and a map of mated parts. Values are read from the logical ModuleEntry, and each
 * change goes through a base-class ExecutePropertyChangeCommand overload. The mate choices are the
 * other entries on the same connection, with a sentinel "No Mated Entries" choice placed first.
 * Choosing the sentinel builds an unmate command, and choosing any other entry builds a mate
 * command. Either command runs against the connection group of the entry's connected connection
 * point.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Editing.ConnectionEditing;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Infrastructure.Commands.Interfaces;
using Rt_SystemDesign;
using KeyValuePair = Rt_SystemDesign.KeyValuePair;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Module
{
    public class DrawingObjectModuleEntryAdapter : DrawingObjectSupplementalAdapter<ModuleEntryDocumentItem>,
                                                   IDrawingObjectEntry
    {
        /// <summary>
        /// Logical entry taken from item.LogicalObject at construction; almost every getter reads
        /// from it.
        /// </summary>
        private readonly ModuleEntry entry;
        /// <summary>
        /// May be null, in which case GetDesignatorVisible reports false.
        /// </summary>
        private readonly LinkedPropertyDocumentItem designatorProperty;
        private readonly ModuleEntryDocumentItem moduleEntry;
        /// <summary>
        /// Key of the sentinel choice; SetMated treats any key equal to it as a request to unmate.
        /// </summary>
        private const int EmptyId = int.MinValue;

        /// <summary>
        /// One shared instance, returned by GetMated when there is no mate and placed first in
        /// GetAvailableMatedEntries.
        /// </summary>
        private readonly KeyValuePair emptyPart = new KeyValuePair
                                                      {
                                                          Key = EmptyId,
                                                          Value = "No Mated Entries"
                                                      };

        /// <summary>
        /// The base receives the item's parent only if it is an ItemsHostDrawingDocumentItem; any
        /// other parent gives it null.
        /// </summary>
        public DrawingObjectModuleEntryAdapter(ModuleEntryDocumentItem item, LinkedPropertyDocumentItem designator)
            : base(item.Parent as ItemsHostDrawingDocumentItem)
        {
            this.moduleEntry = item;
            this.entry = item.LogicalObject;
            this.designatorProperty = designator;
        }

        public int Order { get; set; }

        public string GetDesignator()
        {
            return this.entry.Designator;
        }

        /// <summary>
        /// Writes DefinedDesignator, while GetDesignator reads Designator, so the value read back
        /// can come from a different property.
        /// </summary>
        public void SetDesignator(string value)
        {
            this.ExecutePropertyChangeCommand<ModuleEntry, string>(this.entry, c => c.DefinedDesignator, value,
                                                                   DrawingDocumentItemType.ModuleEntry);
        }

        public bool GetDesignatorVisible()
        {
            return this.designatorProperty?.IsVisible ?? false;
        }

        public void SetDesignatorVisible(bool value)
        {
            this.ExecutePropertyChangeCommand<LinkedPropertyDocumentItem, bool>(this.designatorProperty,
                                                                                i => i.IsVisible, value,
                                                                                DrawingDocumentItemType.LinkedProperty);
        }

        public EntryType GetEntryType()
        {
            return this.entry.EntryType;
        }

        /// <summary>
        /// The builder receives the document item rather than the logical entry.
        /// </summary>
        public void SetEntryType(EntryType entryType)
        {
            ExecutePropertyChangeCommand(builder => { builder.ChangeEntryType(this.moduleEntry, entryType); });
        }

        public string GetPart()
        {
            return EntryNameDescriptionConverter.ConvertTo(this.entry);
        }

        public object GetMated()
        {
            if (this.entry.MatedEntry == null)
            {
                return this.emptyPart;
            }

            return new KeyValuePair
                       {
                           Key = this.entry.MatedEntry.Id,
                           Value = this.GetMatedEntryValue(this.entry.MatedEntry)
                       };
        }

        /// <summary>
        /// A null value is ignored; any other value must be a KeyValuePair, or the cast throws.
        /// </summary>
        public void SetMated(object value)
        {
            if (value == null)
            {
                return;
            }

            var mated = (KeyValuePair)value;

            ICommand command = null;

            if (mated.Key == EmptyId)
            {
                command = EntriesConnectionEditor.GetUnmateEntriesCommand(this.PropertyCommandService, this.entry);
            }
            else
            {
                // The key is matched against the current candidates, so a key no longer on the
                // connection leaves command null and nothing runs.
                var matedEntry = this.GetMatedEntries().FirstOrDefault(c => c.Id == mated.Key);

                if (matedEntry != null)
                {
                    command = EntriesConnectionEditor.GetMateEntriesCommand(this.entry, matedEntry,
                                                                            this.entry.GetConnection(), true,
                                                                            this.PropertyCommandService);
                }
            }

            // Runs only when a command was built, and runs it against the connection group of the
            // point connected to this entry.
            if (command != null)
            {
                ConnectionPointDocumentItem connectionPoint =
                    GraphicConnectionHelper.GetConnectionPointConnected(this.moduleEntry);
                this.ExecutePropertyChangeCommand(connectionPoint.ConnectionGroup,
                                                  command);
            }
        }

        /// <summary>
        /// Example: a connection holding this entry, B and C gives [No Mated Entries, B, C], with
        /// the sentinel inserted at index 0 after the candidates.
        /// </summary>
        public KeyValuePair[] GetAvailableMatedEntries()
        {
            var entries = this.GetMatedEntries();
            var result = new System.Collections.Generic.List<KeyValuePair>(entries.Length);
            result.AddRange(entries.Select(entry => new KeyValuePair
            {
                Key = entry.Id,
                Value = this.GetMatedEntryValue(entry)
            }));
            result.Insert(0, this.emptyPart);
            return result.ToArray();
        }

        private string GetMatedEntryValue(BaseEntry entry)
        {
            return EntryNameDescriptionConverter.ConvertToMated(entry);
        }

        /// <summary>
        /// Candidates are every entry on this entry's connection except this one, compared by
        /// reference; with no connection the result is an empty array.
        /// </summary>
        private BaseEntry[] GetMatedEntries()
        {
            var connection = this.entry.GetConnection();
            var result = connection?.GetEntries()
                                   .Where(c => c != this.entry)
                                   .ToArray();
            return result ?? (new BaseEntry[0]);
        }

        public bool IsComplex()
        {
            return this.entry.GetParts().Count() > 1;
        }

        /// <summary>
        /// True only when there is exactly one part and its pins outnumber the entry's own pins,
        /// which count as 0 when null. For example, a part with 4 pins and an entry with 2 gives
        /// true, while zero or several parts give false.
        /// </summary>
        public bool IsSplited()
        {
            var parts = this.entry.GetParts().ToArray();
            var pinCount = this.entry.GetPins()?.Count() ?? 0;
            if (parts.Length == 1)
            {
                return parts.SelectMany(c => c.Pins).Count() > pinCount;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty array when there is no entry or document. Otherwise it gathers the
        /// entry's physical connections and groups them with the entry's connection, keeping only
        /// results that are IDrawingObjectMatedPartMap.
        /// </summary>
        public IDrawingObjectMatedPartMap[] GetPartsMap()
        {
            if (this.entry == null || this.moduleEntry.Document == null)
            {
                return new IDrawingObjectMatedPartMap[0];
            }

            var matchedParts = Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper.
                                     PhysicalConnectionWrapperFactory.GetEntryConnections(entry,
                                                                                          this
                                                                                              .ComponentCompositionService
                                         ,
                                                                                          this.moduleEntry.Document.
                                                                                               Context);

            // The first constructor argument is passed as null here.
            var mapParams = new MatedPartsAdapterParams(null, this.PropertyCommandService,
                                                        this.moduleEntry.Document.Context);
            return MattedPartsGrouper.GroupParts(matchedParts, this.moduleEntry.LogicalObject?.Connection,
                                                 this.moduleEntry, mapParams)
                                     .OfType<IDrawingObjectMatedPartMap>().ToArray();
        }

        /// <summary>
        /// Exposes the same logical entry that the adapter reads and edits.
        /// </summary>
        public ModuleEntry Source
        {
            get { return this.entry; }
        }
    }
}

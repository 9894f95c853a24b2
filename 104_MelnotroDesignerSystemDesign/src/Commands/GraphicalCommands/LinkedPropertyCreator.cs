/*
 * Builds linked-property items for a host from the host's property settings and attaches them
 * through commands. The exported type gets the defaults service by import and applies user
 * defaults to every item it creates. Both generic entry points create one item per setting, each
 * with a fresh document id. Each item gets its own page-add command, followed by a single
 * AddOrRemoveChildrenCommand for all of them. Create runs these commands at once through the
 * document's command context. GetCreateLinkedPropertyCommand returns them unexecuted in a
 * MultiCommand.
 */
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Infrastructure.Commands.Interfaces;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Melnotro.Infrastructure.Commands.Types;
using Melnotro.Infrastructure.Commands.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.GraphicalCommands
{
    [Export(typeof(ILinkedPropertyCreator))]
    public class LinkedPropertyCreator : ILinkedPropertyCreator
    {
        private readonly IPrimitiveDefaultsService primitiveDefaultsService;

        [ImportingConstructor]
        public LinkedPropertyCreator([Import] IPrimitiveDefaultsService primitiveDefaultsService)
        {
            // The constructor rejects a null defaults service, since every creation path calls it.
            Contract.Requires<NullReferenceException>(primitiveDefaultsService != null);
            this.primitiveDefaultsService = primitiveDefaultsService;
        }

        private LinkedPropertyDocumentItem CreateLinkedProperty<T>(DrawingDocumentPage page, T host, PropertySettings propertySettings) where T : ItemsHostDrawingDocumentItem
        {
            // The id comes from the page's document, so each call takes a new id even when the
            // item is never added.
            var property = new LinkedPropertyDocumentItem(
                page.Document.GenItemId(), host, propertySettings.Source)
            {
                IsVisible = propertySettings.Visible,
                Autoposition = propertySettings.Autoposition,
                Group = propertySettings.GroupType,
                AnchorType = propertySettings.AnchorType
            };
            // Grouped properties always show their name. Ungrouped ones keep whatever the item
            // defaults to.
            if (propertySettings.GroupType != GroupType.NotInGroup)
            {
                property.ShowPropertyName = true;
            }
            property.Parent = host;
            property.Document = page.Document;
            
            // An empty or null name keeps the item's own default name.
            if (!string.IsNullOrEmpty(propertySettings.Name))
            {
                property.Name = propertySettings.Name;
            }
            primitiveDefaultsService.SetUserDefaultsToPrimitive(property);
            // Color is set after the user defaults are applied, so the setting's color always wins
            // over a default color.
            property.Color = propertySettings.Color;
            return property;
        }

        public void Create<T>(DrawingDocumentPage page, T host) where T : ItemsHostDrawingDocumentItem
        {
            ICommandContext commandContext = page.Document.CommandContext;
            IEnumerable<PropertySettings> hostPropertiesSettings = host.GetPropertiesSettings();
            List<DrawingDocumentItem> children = new List<DrawingDocumentItem>();
            foreach (PropertySettings propertySettings in hostPropertiesSettings)
            {
                LinkedPropertyDocumentItem property = CreateLinkedProperty(page, host, propertySettings);
                // Each item is put on the page before the host gains it as a child.
                commandContext.Execute(new AddOrRemoveDocumentItemCommand(page, property, AddOrRemoveOperation.Add));
                children.Add(property);
            }
            // Placement.Default skips relative positioning. A host with no settings still runs
            // this command, with an empty array.
            var addOrRemoveChildrenCommand = new AddOrRemoveChildrenCommand(ModifyAction.Add, host, children.ToArray(), Placement.Default);
            commandContext.Execute(addOrRemoveChildrenCommand);
        }

        public ICommand GetCreateLinkedPropertyCommand<T>(DrawingDocumentPage page, T host) where T : ItemsHostDrawingDocumentItem
        {
            List<ICommand> commands = new List<ICommand>();
            IEnumerable<PropertySettings> hostPropertiesSettings = host.GetPropertiesSettings();
            List<DrawingDocumentItem> children = new List<DrawingDocumentItem>();
            foreach (PropertySettings propertySettings in hostPropertiesSettings)
            {
                LinkedPropertyDocumentItem property = CreateLinkedProperty(page, host, propertySettings);
                // Items are built and ids taken now, even though the commands run only when the
                // MultiCommand is executed.
                commands.Add(new AddOrRemoveDocumentItemCommand(page, property, AddOrRemoveOperation.Add));
                children.Add(property);
            }
            // Added last, so the MultiCommand lists every page-add before the child attach.
            commands.Add(new AddOrRemoveChildrenCommand(ModifyAction.Add, host, children.ToArray(), Placement.Default));
            return new MultiCommand(commands);
        }

        /// <summary>
        /// Uses the caller's id and sets only Document and user defaults. The item is not placed on
        /// a page or attached as a child here.
        /// </summary>
        public LinkedPropertyDocumentItem Create(int id, DrawingDocumentItem host, string parentPropertyName)
        {
            var item = new LinkedPropertyDocumentItem(id, host, parentPropertyName);
            item.Document = host.Document;
            primitiveDefaultsService.SetUserDefaultsToPrimitive(item);
            return item;
        }
    }
}

/*
 * Assigns designators to logical objects as they are added to a document. Initialize registers
 * designator generators, keyed by the object type each one handles. Once subscribed, each
 * object-properties change message is checked for newly added Module, FunctionalBlock,
 * ModuleEntry, ConnectionEntry, LogicalConnection and PhysicalConnection items owned by the
 * message's object. Every generator registered for that type then fills in values for those items.
 * Initialize must run before messages arrive, because the generator table is only filled there.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators;
using Melnotro.Infrastructure.Commands.Messages;
using Melnotro.Designer.SystemDesign.Interfaces;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Infrastructure.Implementation.Assistants;
using Melnotro.Infrastructure.Validators;
using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;

namespace Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants
{
    public class DesignatorAssistant : DocumentContextAssistantBase
    {
#pragma warning disable 649
        /// <summary>
        /// Injected by MEF composition and left null until composition has run; Initialize hands
        /// all three to every generator it creates.
        /// </summary>
        [Import] private IPropertyAccessorProvider propertyAccessorProvider;
        [Import] private IValidationService validationService;
        [Import] private IPrimitivesDefaultsSettingsService primitivesDefaultsSettings;
#pragma warning restore 649

        /// <summary>
        /// Generators grouped by the object type they serve. The lists hold object because each one
        /// contains BaseGenerator&lt;T&gt; for a different T, and GetGenerators casts them back.
        /// </summary>
        private readonly Dictionary<Type, List<object>> generators = new Dictionary<Type, List<object>>();

        public DesignatorAssistant()
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // Module and FunctionalBlock share one generator class and differ only in the selector
            // for the designator property. The two entry generators differ only in the final flag,
            // which is false for module entries and true for connection entries.
            this.AddGenerator(new LogicalDesignatorGenerator<Module>(m => m.Designator, propertyAccessorProvider, validationService, primitivesDefaultsSettings));
            this.AddGenerator(new LogicalDesignatorGenerator<FunctionalBlock>(b => b.Designator, propertyAccessorProvider, validationService, primitivesDefaultsSettings));
            this.AddGenerator(new EntryDesignatorGenerator<ModuleEntry>(propertyAccessorProvider, validationService, primitivesDefaultsSettings, false));
            this.AddGenerator(new EntryDesignatorGenerator<ConnectionEntry>(propertyAccessorProvider, validationService, primitivesDefaultsSettings, true));
            this.AddGenerator(new LogicalConnectionDesignatorGenerator(propertyAccessorProvider, validationService, primitivesDefaultsSettings));
            this.AddGenerator(new PhysicalConnectionDesignatorGenerator(propertyAccessorProvider, validationService, primitivesDefaultsSettings));
        }

        /// <summary>
        /// Runs once per change message and looks for newly added items one type at a time, in this
        /// order. A message that adds several kinds of objects therefore has all of them
        /// designated.
        /// </summary>
        private void ObjectPropertiesChangeMessageHandler(IObjectPropertiesChangeMessage message)
        {
            GenerateValuesForAddedObjects<Module>(message);
            GenerateValuesForAddedObjects<FunctionalBlock>(message);
            GenerateValuesForAddedObjects<ModuleEntry>(message);
            GenerateValuesForAddedObjects<ConnectionEntry>(message);
            GenerateValuesForAddedObjects<LogicalConnection>(message);
            GenerateValuesForAddedObjects<PhysicalConnection>(message);
        }

        /// <summary>
        /// Appends to the list for TObject and creates that list on first use, so several
        /// generators can serve one type; they run in the order they were added.
        /// </summary>
        private void AddGenerator<TObject>(BaseGenerator<TObject> generator)
        {
            Type objectType = typeof(TObject);

            List<object> generators;
            if (!this.generators.TryGetValue(objectType, out generators))
            {
                generators = new List<object>();
                this.generators.Add(objectType, generators);
            }

            generators.Add(generator);
        }

        /// <summary>
        /// Expects TObject to have been registered in Initialize, because the looked-up list is
        /// cast directly to BaseGenerator&lt;TObject&gt;.
        /// </summary>
        private IEnumerable<BaseGenerator<TObject>> GetGenerators<TObject>()
        {
            Type objectType = typeof(TObject);

            List<object> generators;
            this.generators.TryGetValue(objectType, out generators);

            return generators.Cast<BaseGenerator<TObject>>();
        }

        protected override void Subscribe()
        {
            // The handler is registered against this assistant instance, so Unsubscribe removes
            // exactly the same pairing.
            this.Context.AddListener<IObjectPropertiesChangeMessage>(this, ObjectPropertiesChangeMessageHandler);
        }

        protected override void Unsubscribe()
        {
            this.Context.RemoveListener<IObjectPropertiesChangeMessage>(this, ObjectPropertiesChangeMessageHandler);
        }

        private void GenerateValuesForAddedObjects<T>(IObjectPropertiesChangeMessage message)
            where T : BaseLogicalObject
        {
            // Nothing is generated when the message added no matching items.
            var addedobjects = this.FindAddedItemsCheckBaseLogicalObjects<T>(message);
            if (addedobjects.IsNullOrEmpty())
                return;

            foreach (var generator in this.GetGenerators<T>())
                generator.GenerateAndSetValues(addedobjects);
        }

        /// <summary>
        /// Collects items reported as added under their own type, plus items reported as added
        /// BaseLogicalObject that are of type TItem. It then keeps only those whose Owner is the
        /// very object the message is about, compared by reference through the object casts.
        /// </summary>
        private IEnumerable<TItem> FindAddedItemsCheckBaseLogicalObjects<TItem>(IObjectPropertiesChangeMessage message)
            where TItem : BaseLogicalObject
        {
            return ObjectPropertiesChangeMessageHelper.FindAddedItems<TItem>(message)
                .Concat(ObjectPropertiesChangeMessageHelper.FindAddedItems<BaseLogicalObject>(message).OfType<TItem>())
                .Where(i => (object)i.Owner == (object)message.Object);
        }
    }
}

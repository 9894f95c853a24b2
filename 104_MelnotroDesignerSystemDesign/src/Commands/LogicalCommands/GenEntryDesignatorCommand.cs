/*
 * Generates the calculated designator of a module or connection entry as an undoable property
 * change. The generic command builds an entry designator generator from three injected services
 * the first time a value is needed. The static Create helper picks the generic argument from the
 * entry's runtime type.
 */
using System;
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants.Generators;
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.ObjectPropertyAccession;
using Melnotro.Infrastructure.Validators;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class GenEntryDesignatorCommand<TEntry> : DeferredPropertyChangeCommand<TEntry, string>
        where TEntry : BaseEntry
    {
        /// <summary>
        /// This is a separate import from the base class's private field of the same name;
        /// composition must fill both.
        /// </summary>
        [Import]
        private IPropertyAccessorProvider propertyAccessorProvider;

        [Import]
        private IValidationService validationService;

        [Import]
        private IPrimitivesDefaultsSettingsService primitivesDefaultsSettings;

        private EntryDesignatorGenerator<TEntry> generator;

        public GenEntryDesignatorCommand(TEntry entry)
            : base(entry)
        {
        }

        private TEntry Entry
        {
            get { return Object; }
        }

        protected override System.Linq.Expressions.Expression<Func<TEntry, string>> Projection
        {
            get { return e => e.CalculatedDesignator; }
        }

        protected override string GetNewValue()
        {
            // The generator is created lazily because imported fields are not yet assigned while
            // the constructor runs.
            if (generator == null)
            {
                generator = new EntryDesignatorGenerator<TEntry>(propertyAccessorProvider, validationService, primitivesDefaultsSettings);
            }

            return generator.GenerateValue(Entry);
        }
    }

    internal static class GenEntryDesignatorCommand
    {
        internal static ICommand Create(BaseEntry entry)
        {
            // ModuleEntry is tested first, so an entry that is a ModuleEntry through inheritance
            // is handled as one.
            var moduleEntry = entry as ModuleEntry;
            if (moduleEntry != null)
            {
                return new GenEntryDesignatorCommand<ModuleEntry>(moduleEntry);
            }

            var connectionEntry = entry as ConnectionEntry;
            if (connectionEntry != null)
            {
                return new GenEntryDesignatorCommand<ConnectionEntry>(connectionEntry);
            }

            // Any other entry type throws NotImplementedException with the type name. A null entry
            // fails here with a NullReferenceException from GetType.
            throw new NotImplementedException(string.Format("{0}", entry.GetType()));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.UndoRedo;
using Melnotro.Infrastructure.Validation;
using Xunit;

namespace Infrastructure.Tests
{
    public class Item : ObservableObject
    {
        private string name;

        public Item(Guid id, string name)
        {
            Id = id;
            this.name = name;
        }

        public Guid Id { get; }

        public string Name
        {
            get => name;
            set => SetAndNotify(ref name, value);
        }
    }

    public class Library : ObservableObject
    {
        public ObservableHashedList<Guid, Item> Items { get; } = new ObservableHashedList<Guid, Item>(i => i.Id);
    }

    public class ItemsChangedMessage : MessageBase
    {
        public ItemsChangedMessage(object sender, IEnumerable<Item> added) : base(sender) => Added = added.ToList();
        public IReadOnlyList<Item> Added { get; }
    }

    /// <summary>A data source as the document and library data sources are made: tracked graph, validation, messages.</summary>
    public class LibrarySource : TransactionalDataSourceBase
    {
        public LibrarySource(IMessenger messenger) : base(messenger) => Initialize();

        public Library Library => (Library)DataContext;

        protected override object CreateDataContext() => new Library();

        protected override ObjectGraphTracker CreateDataContextTracker() =>
            ObjectGraphTracker.Create((Library)DataContext, l => l.Items.Select(i => i));

        public IDataTransactionScope Begin() => BeginScope();

        protected override void ValidateDataContext(IDataTransactionScope scope)
        {
            ValidationResult.ClearAll();
            foreach (var item in Library.Items.Where(i => string.IsNullOrEmpty(i.Name)))
                ValidationResult.Annotations.Add(new ValidationAnnotation(item, nameof(Item.Name), "Name is empty"));
            if (ValidationResult.HasErrors)
                throw new ValidationException((IValidationResult)ValidationResult.Clone());
        }

        protected override void CollectDataChangeMessages(ObjectStateTracker tracker, List<IMessage> messages) =>
            messages.Add(new ItemsChangedMessage(this, tracker.GetObjectsInState<Item>(s => s.IsAdded)));
    }

    public class DataTests
    {
        [Fact]
        public void CommittedScopeIsAnnouncedAndUndoneAndRedone()
        {
            var messenger = new GalaSoftMessenger();
            var received = new List<ItemsChangedMessage>();
            messenger.Register<ItemsChangedMessage>(this, received.Add);
            var source = new LibrarySource(messenger);
            var container = new UnityContainerAdapter();
            var recorder = new UndoRecorder(container);
            var manager = new UndoRedoManager(container);

            var item = new Item(Guid.NewGuid(), "FR-4");
            using (var undo = recorder.BeginScope("Add material"))
            {
                using (var scope = source.Begin())
                {
                    source.Library.Items.Add(item);
                    scope.Complete();
                }
                undo.Complete();
            }

            Assert.Same(item, received.Single().Added.Single());
            Assert.True(source.HasChanges);
            manager.Undo();
            Assert.Empty(source.Library.Items);
            manager.Redo();
            Assert.Same(item, source.Library.Items.Single());
        }

        [Fact]
        public void ScopeNotCompletedOrInvalidIsRolledBack()
        {
            var source = new LibrarySource(null);
            var item = new Item(Guid.NewGuid(), "Copper");
            using (var scope = source.Begin())
            {
                source.Library.Items.Add(item);
                scope.Complete();
            }

            using (var scope = source.Begin())
            {
                item.Name = "Renamed";
                source.Library.Items.Add(new Item(Guid.NewGuid(), "Other"));
            }
            Assert.Equal("Copper", item.Name);
            Assert.Single(source.Library.Items);

            var failed = Assert.Throws<ValidationException>(() =>
            {
                using (var scope = source.Begin())
                {
                    item.Name = "";
                    scope.Complete();
                }
            });
            Assert.Equal(nameof(Item.Name), failed.ValidationResult.Errors.Single().PropertyName);
            Assert.Equal("Copper", item.Name);
        }
    }
}

/*
 * Observable collection rebuilt from a source delegate: Update clears it, re-adds everything the
 * delegate yields, and subscribes to PropertyChanged on each item that implements
 * INotifyPropertyChanged, republishing those through ItemPropertyChanged. The constructor fills it
 * once in bulk mode. The read-only wrapper is created on the first AsReadonly access and reused
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Melnotro.BOM;
using Melnotro.Controls.Wpf;

namespace Melnotro.BOM.Common.UI.Utils
{
    public class SourcedCollection<T> : ObservableCollectionEx<T>
    {
        private readonly Func<IEnumerable<T>> source;
        private readonly Lazy<ReadOnlyObservableCollectionEx<T>> assReadOnly;
        public event PropertyChangedEventHandler ItemPropertyChanged;

        public SourcedCollection(Func<IEnumerable<T>> source)
        {
            this.source = source;
            this.assReadOnly = new Lazy<ReadOnlyObservableCollectionEx<T>>(() =>
            {
                return new ReadOnlyObservableCollectionEx<T>(this);
            });
            Update(bulkMode: true);
        }

        public void Update(bool bulkMode = true)
        {
            // In bulk mode the whole rebuild sits inside a suppression block; otherwise the using
            // statement takes TryFinally.Nothing() so the same code serves both modes.
            using (bulkMode ? this.DeclareSuppressChangeEventsBlock() : TryFinally.Nothing())
            {
                // Unsubscribes from the current items first, so items removed by Clear stop
                // forwarding changes and items that come back are not subscribed twice.
                this.Items.OfType<INotifyPropertyChanged>().ForEach((item) =>
                {
                    item.PropertyChanged -= ItemOnPropertyChanged;
                });

                try
                {
                    Clear();
                    using (DeclareSuppressChangeEventsBlock())
                    {
                        // NB: only Clear() is processed in SuppressChangeEventsBlocks. Not the Add's
                        foreach (var item in source())
                        {
                            Add(item);
                        }
                    }
                }
                finally
                {
                    // In finally so the items already added are subscribed even if the source
                    // throws partway.
                    this.Items.OfType<INotifyPropertyChanged>().ForEach((item) =>
                    {
                        item.PropertyChanged += ItemOnPropertyChanged;
                    });
                }
            }
        }

        private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The sender passed on is the item itself, not the collection.
            this.ItemPropertyChanged?.Invoke(sender, e);
        }

        public ReadOnlyObservableCollectionEx<T> AsReadonly => assReadOnly.Value;

        /// <summary>
        /// A bit desperate for performance hack (rather than using SuppressChangeEventsBlock)
        /// used only for swapping dynamically calculated items (rather than rebuilding the whole collection)
        /// </summary>
        public void RaiseChangedEvent()
        {
            // A Reset makes listeners reread every item without the collection being rebuilt.
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }

    /// <summary>
    /// ReadOnlyObservableCollection exposes CollectionChanged as protected; this re-declares it as
    /// a public event that adds and removes handlers on the base event, so listeners can subscribe
    /// without casting to INotifyCollectionChanged.
    /// </summary>
    public class ReadOnlyObservableCollectionEx<T> : ReadOnlyObservableCollection<T>, System.Collections.Specialized.INotifyCollectionChanged
    {
        public ReadOnlyObservableCollectionEx(ObservableCollection<T> list) : base(list) { }
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                base.CollectionChanged += value;
            }
            remove
            {
                base.CollectionChanged -= value;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Melnotro.Infrastructure.Wpf
{
    /// <summary>Decides which child view models a view model shows in each of its layout groups.</summary>
    public interface IViewLayoutService : IDisposable
    {
        IEnumerable<IViewModelCreator> GetViewModels(IViewModel parentViewModel, string layoutGroup);

        /// <summary>Raised when the child view models of a parent (by its full path) and layout group change.</summary>
        event EventHandler<ViewModelCollectionChangedEventArgs> ViewModelCollectionChanged;
    }

    /// <summary>Makes a child view model, or tells that an existing one can stay.</summary>
    public interface IViewModelCreator
    {
        Type ViewModelType { get; }

        bool Matches(IViewModel viewModel);

        IViewModel Create();
    }

    public class ViewModelCreator<TViewModel> : IViewModelCreator where TViewModel : IViewModel
    {
        private readonly Func<TViewModel, bool> matches;
        private readonly Func<TViewModel> create;

        public ViewModelCreator(Func<TViewModel, bool> matches, Func<TViewModel> create)
        {
            this.matches = matches ?? throw new ArgumentNullException(nameof(matches));
            this.create = create ?? throw new ArgumentNullException(nameof(create));
        }

        public Type ViewModelType => typeof(TViewModel);

        public bool Matches(IViewModel viewModel) => viewModel is TViewModel typed && matches(typed);

        public IViewModel Create()
        {
            var viewModel = create();
            (viewModel as ViewModelBase)?.Initialize();
            return viewModel;
        }
    }

    public class ViewModelCollectionChangedEventArgs : EventArgs
    {
        public ViewModelCollectionChangedEventArgs(string parentViewFullPath, string layoutGroup)
        {
            ParentViewFullPath = parentViewFullPath;
            LayoutGroup = layoutGroup;
        }

        public string ParentViewFullPath { get; }

        public string LayoutGroup { get; }

        /// <summary>True when the change is about this parent and layout group (null parts match any).</summary>
        public bool Concerns(string parentViewFullPath, string layoutGroup)
            => (ParentViewFullPath == null || ParentViewFullPath == parentViewFullPath)
               && (LayoutGroup == null || LayoutGroup == layoutGroup);
    }

    /// <summary>
    /// The child view models of one layout group of a view model, kept in step with the layout
    /// service: view models the service still wants are kept, others are disposed, new ones created.
    /// </summary>
    public class ViewModelsSource : ObservableCollection<object>, IDisposable
    {
        private readonly ViewModelBase owner;
        private readonly string layoutGroup;
        private readonly Func<object> getSelected;
        private readonly Action<object> setSelected;
        private IViewLayoutService subscribed;

        public ViewModelsSource(ViewModelBase owner, string layoutGroup, Func<object> getSelected = null, Action<object> setSelected = null)
        {
            this.owner = owner ?? throw new ArgumentNullException(nameof(owner));
            this.layoutGroup = layoutGroup;
            this.getSelected = getSelected;
            this.setSelected = setSelected;
            owner.PropertyChanged += OnOwnerPropertyChanged;
            Subscribe();
            Refresh();
        }

        /// <summary>
        /// A source that also takes the layout changes the layout services announce through the
        /// messenger.
        /// </summary>
        public ViewModelsSource(Melnotro.Infrastructure.Messaging.IMessenger messenger, ViewModelBase owner, string layoutGroup, Func<object> getSelected = null, Action<object> setSelected = null)
            : this(owner, layoutGroup, getSelected, setSelected)
        {
            this.messenger = messenger;
            messenger?.Register<Melnotro.Infrastructure.Wpf.Messages.ViewModelCollectionChangedMessage>(this, OnViewModelCollectionChangedMessage);
        }

        private readonly Melnotro.Infrastructure.Messaging.IMessenger messenger;

        public string LayoutGroup => layoutGroup;

        /// <summary>Brings the collection up to date with the layout service.</summary>
        public void UpdateCollection() => Refresh();

        private void OnViewModelCollectionChangedMessage(Melnotro.Infrastructure.Wpf.Messages.ViewModelCollectionChangedMessage message)
        {
            if ((message.ParentViewFullPath == null || message.ParentViewFullPath == owner.FullViewPath)
                && (message.LayoutGroup == null || message.LayoutGroup == layoutGroup))
                Refresh();
        }

        /// <summary>Asks the layout service again for the view models of the group.</summary>
        public void Refresh()
        {
            var creators = owner.LayoutService?.GetViewModels(owner, layoutGroup)?.ToList() ?? new List<IViewModelCreator>();
            var wanted = new List<object>();
            foreach (var creator in creators)
            {
                var existing = this.OfType<IViewModel>().FirstOrDefault(vm => !wanted.Contains(vm) && creator.Matches(vm));
                wanted.Add(existing ?? creator.Create());
            }
            foreach (var removed in this.Except(wanted).ToList())
            {
                Remove(removed);
                (removed as IDisposable)?.Dispose();
            }
            for (var i = 0; i < wanted.Count; i++)
            {
                var index = IndexOf(wanted[i]);
                if (index < 0)
                    Insert(i, wanted[i]);
                else if (index != i)
                    Move(index, i);
            }
            if (setSelected != null)
            {
                var selected = getSelected?.Invoke();
                if (selected == null || !Contains(selected))
                    setSelected(this.FirstOrDefault());
            }
        }

        public void Dispose()
        {
            owner.PropertyChanged -= OnOwnerPropertyChanged;
            messenger?.Unregister<Melnotro.Infrastructure.Wpf.Messages.ViewModelCollectionChangedMessage>(this, OnViewModelCollectionChangedMessage);
            Unsubscribe();
            foreach (var item in this.ToList())
                (item as IDisposable)?.Dispose();
            Clear();
        }

        private void OnOwnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModelBase.LayoutService))
            {
                Unsubscribe();
                Subscribe();
                Refresh();
            }
        }

        private void Subscribe()
        {
            subscribed = owner.LayoutService;
            if (subscribed != null)
                subscribed.ViewModelCollectionChanged += OnViewModelCollectionChanged;
        }

        private void Unsubscribe()
        {
            if (subscribed != null)
                subscribed.ViewModelCollectionChanged -= OnViewModelCollectionChanged;
            subscribed = null;
        }

        private void OnViewModelCollectionChanged(object sender, ViewModelCollectionChangedEventArgs e)
        {
            if (e.Concerns(owner.FullViewPath, layoutGroup))
                Refresh();
        }
    }

    /// <summary>The one child view model of a layout group; the setter gets it (or null) whenever it changes.</summary>
    public class SingleViewModelSource : IDisposable
    {
        private readonly ViewModelsSource source;
        private readonly Action<object> setViewModel;
        private object current;

        public SingleViewModelSource(ViewModelBase owner, string layoutGroup, Action<object> setViewModel)
        {
            this.setViewModel = setViewModel;
            source = new ViewModelsSource(owner, layoutGroup);
            source.CollectionChanged += (s, e) => Update();
            Update();
        }

        public object ViewModel => current;

        public void Dispose()
        {
            source.Dispose();
            Update();
        }

        private void Update()
        {
            var first = source.FirstOrDefault();
            if (ReferenceEquals(first, current))
                return;
            current = first;
            setViewModel?.Invoke(first);
        }
    }
}

namespace Melnotro.Infrastructure.Wpf.Messages
{
    using Melnotro.Infrastructure.Messaging;

    /// <summary>Tells that the child view models of a parent view and layout group changed.</summary>
    public class ViewModelCollectionChangedMessage : MessageBase
    {
        public ViewModelCollectionChangedMessage(object sender, string parentViewFullPath, string layoutGroup)
            : base(sender)
        {
            ParentViewFullPath = parentViewFullPath;
            LayoutGroup = layoutGroup;
        }

        public string ParentViewFullPath { get; }

        public string LayoutGroup { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Enums;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.DynamicButtons;
using VaultExplorer.Common.Interfaces.UI;

namespace VaultExplorer.Common.Wpf
{
    /// <summary>A header above a pane: shown or hidden, with the view (model) it shows.</summary>
    public class PluginHeaderViewModel : NotifyPropertyChangedBase
    {
        private bool isVisible = true;
        private object context;

        public bool IsVisible { get => isVisible; set => Set(ref isVisible, value); }

        public object Context { get => context; set => Set(ref context, value); }
    }

    /// <summary>
    /// One engine of an aggregator plug-in (one per caller id): its tab, header and the pane it shows;
    /// the explorer drives it through Initialize/SetState and reads its selection.
    /// </summary>
    public abstract class AbstractAggregatedPlugin : NotifyPropertyChangedBase
    {
        private bool isActive;
        private TViewMode viewMode;
        private IView mainHeaderPluginView;
        private object mainTabView;

        protected AbstractAggregatedPlugin(IAggregatorPlugin aggregator)
        {
            Aggregator = aggregator;
        }

        public IAggregatorPlugin Aggregator { get; }

        public string ID { get; protected set; }

        public bool IsModal { get; private set; }

        public IPathNavigator PathNavigator { get; private set; }

        public bool IsActive { get => isActive; set => Set(ref isActive, value); }

        public TViewMode ViewMode { get => viewMode; set => Set(ref viewMode, value); }

        public PluginHeaderViewModel PluginHeader { get; } = new PluginHeaderViewModel();

        public PluginHeaderViewModel FolderDetailsHeader { get; } = new PluginHeaderViewModel();

        public IView MainHeaderPluginView { get => mainHeaderPluginView; set => Set(ref mainHeaderPluginView, value); }

        public object MainTabView { get => mainTabView; set => Set(ref mainTabView, value); }

        /// <summary>What the engine did (a search ran, a link to report), for the aggregator to pass on.</summary>
        public event EventHandler<ResultsEventArgs> OnFinishExecution;

        /// <summary>Takes the explorer's vault, path bar and modality, then the state (arg) as SetState does.</summary>
        public virtual void Initialize(IEDMS_Vault vault, IPathNavigator breadcrumbControl, object arg, bool isModal)
        {
            PathNavigator = breadcrumbControl;
            IsModal = isModal;
            SetState(vault, arg);
        }

        public abstract void SetState(IEDMS_Vault vault, object arg);

        public abstract void SetupButtons(ReadOnlyCollection<IButtonDescriptor> headerButtons);

        public abstract void Deactivate(bool isDisabled);

        public abstract string GenerateNavigationUrl(string visiblePath = "");

        public abstract IULB_Item GetSelectedItem();

        public abstract IInterfaceList GetSelectedItems();

        public abstract IULB_ItemRevision GetSelectedRevision();

        public abstract IInterfaceList GetSelectedRevisions();

        protected void RaiseExecutionFinished(ResultsEventArgs args) => OnFinishExecution?.Invoke(this, args);
    }
}

namespace VaultExplorer.Common.Wpf.ViewModels
{
    /// <summary>
    /// A plug-in of the explorer that holds one engine (aggregated plug-in) per caller id; engine ids
    /// are "&lt;plug-in ID&gt;_&lt;caller id&gt;".
    /// </summary>
    public abstract class AbstractAggregatorPluginViewModel : NotifyPropertyChangedBase, IAggregatorPluginEx
    {
        private readonly List<AbstractAggregatedPlugin> plugins = new List<AbstractAggregatedPlugin>();

        public string ID { get; protected set; }

        public int Priority { get; protected set; }

        public string DisplayNameTab { get; protected set; }

        public string DisplayNameTreeNode { get; protected set; }

        public event EventHandler<ResultsEventArgs> ExecutionFinished;

        public abstract void Initialize(IEDMS_Vault vault, IPathNavigator breadcrumbControl, object arg, string id, bool isModal, string contentTypeFilter);

        /// <summary>The engine id of a caller's id; an engine id is kept, a blank id stays blank.</summary>
        protected string ConvertToAggregatedPluginId(string id)
        {
            if (string.IsNullOrWhiteSpace(id) || id.StartsWith(ID + "_", StringComparison.OrdinalIgnoreCase))
            {
                return id;
            }
            return ID + "_" + id;
        }

        public object GetAggregatedPlugin(string id)
        {
            lock (plugins)
            {
                return plugins.FirstOrDefault(p => string.Equals(p.ID, id, StringComparison.OrdinalIgnoreCase));
            }
        }

        protected void AddPlugin(AbstractAggregatedPlugin plugin)
        {
            lock (plugins)
            {
                plugins.Add(plugin);
            }
        }

        protected void RaiseExecutionFinished(ResultsEventArgs args) => ExecutionFinished?.Invoke(this, args);
    }
}

namespace VaultExplorer.Common.Wpf.Extensions
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> SkipNull<T>(this IEnumerable<T> source) where T : class => source.Where(item => item != null);

        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source) => source ?? Enumerable.Empty<T>();
    }
}

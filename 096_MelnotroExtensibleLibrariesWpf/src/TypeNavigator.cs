using System;
using System.Windows;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Wpf.Controls;
using Melnotro.Infrastructure.Wpf.Extensions;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    /// <summary>
    /// The tree of library types below a root type (by default the types without a base type of
    /// the data source); the selected node names the type to show.
    /// </summary>
    public class TypeNavigator : DIControl
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(nameof(DataSource), typeof(IExtensibleLibraryDataSource), typeof(TypeNavigator), new PropertyMetadata(null, OnEnvironmentChanged));
        public static readonly DependencyProperty RootTypeIdProperty = DependencyProperty.Register(nameof(RootTypeId), typeof(Guid), typeof(TypeNavigator), new PropertyMetadata(Guid.Empty, OnEnvironmentChanged));
        public static readonly DependencyProperty SelectedTypeIdProperty = DependencyProperty.Register(nameof(SelectedTypeId), typeof(Guid), typeof(TypeNavigator), new FrameworkPropertyMetadata(Guid.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private static void OnEnvironmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) { ((TypeNavigator)d).UpdateFromSource(); }

        static TypeNavigator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TypeNavigator), new FrameworkPropertyMetadata(typeof(TypeNavigator)));
        }

        [DependencyInjection(true)]
        public IExtensibleLibraryDataSource DataSource
        {
            get { return (IExtensibleLibraryDataSource)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public Guid RootTypeId
        {
            get { return (Guid)GetValue(RootTypeIdProperty); }
            set { SetValue(RootTypeIdProperty, value); }
        }

        public Guid SelectedTypeId
        {
            get { return (Guid)GetValue(SelectedTypeIdProperty); }
            set { SetValue(SelectedTypeIdProperty, value); }
        }

        public ObservableList<TreeNode> Nodes { get; } = new ObservableList<TreeNode>();

        protected override bool CheckDependenciesSatisfiedCore()
        {
            return base.CheckDependenciesSatisfiedCore() && DataSource != null;
        }

        protected override void UpdateFromSourceCore()
        {
            base.UpdateFromSourceCore();
            var root = DataSource.GetTypeMetadata(RootTypeId);
            var types = root != null ? new[] { root } : DataSource.GetInheritedTypes(RootTypeId);
            Nodes.SynchronizeVMWith(types, (src, dst) => src.Id.Equals(dst.TypeId), src => new TreeNode(this, src));
        }
    }
}

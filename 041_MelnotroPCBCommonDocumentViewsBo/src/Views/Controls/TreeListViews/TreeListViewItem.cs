/*
 * List item container for one row of LayersTreeListView, holding the LayerTreeNode the row shows
 * so search and visibility code can reach the node from its container.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Controls;

    public class TreeListViewItem : ListViewItem, INotifyPropertyChanged
    {
        private LayerTreeNode node;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigned when the container is prepared for a row; every set raises PropertyChanged,
        /// even when the node is the same.
        /// </summary>
        public LayerTreeNode Node
        {
            get { return this.node; }
            set
            {
                this.node = value;
                OnPropertyChanged(nameof(Node));
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

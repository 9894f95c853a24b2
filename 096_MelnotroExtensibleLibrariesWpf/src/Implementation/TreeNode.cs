/*
 * Represents one type in a type-navigator tree, holding the type's metadata, its display name and
 * child nodes for the types that inherit from it. Messenger notices about this type, or about its
 * inherited-type collection, trigger a refresh. Each refresh reloads the metadata, then
 * synchronizes the children with the data source's inherited types sorted by type name. Children
 * whose TypeId matches are reused, and new TreeNodes are created for the rest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melnotro.ExtensibleLibraries.DataSource.Messages;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Extensions;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    public class TreeNode : ViewModelBase
    {
        protected TypeNavigator TypeNavigator { get; }
        protected IExtensibleLibraryDataSource DataSource => TypeNavigator.DataSource;
        public Guid TypeId { get; }
        public ITypeMetadata Type { get; private set; }
        /// <summary>
        /// Holds one child node for each type that GetInheritedTypes returns for this type.
        /// </summary>
        public ObservableList<TreeNode> Nodes { get; } = new ObservableList<TreeNode>();

        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            set { SetAndNotify(ref displayName, value, nameof(DisplayName)); }
        }

        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set { SetAndNotify(ref isSelected, value, nameof(IsSelected));}
        }

        public TreeNode(TypeNavigator typeNavigator, ITypeMetadata type) : base(typeNavigator.UIService, typeNavigator.Messenger, typeNavigator.UndoRecorder)
        {
            TypeNavigator = typeNavigator;
            // TypeId stays fixed for the node's lifetime. Only the metadata object is replaced on
            // refresh.
            TypeId = type.Id;
            Type = type;
        }

        protected override void SubscribeMessenger()
        {
            base.SubscribeMessenger();
            Messenger.Register<InheritedTypeCollectionChangedMessage>(this, OnTypeInheritedCollectionChangedMessage);
            Messenger.Register<TypeChangedMessage>(this, OnTypeChangedMessage);
        }

        protected override void UnsubscribeMessenger()
        {
            base.UnsubscribeMessenger();
            Messenger.Unregister<InheritedTypeCollectionChangedMessage>(this, OnTypeInheritedCollectionChangedMessage);
            Messenger.Unregister<TypeChangedMessage>(this, OnTypeChangedMessage);
        }

        private void OnTypeInheritedCollectionChangedMessage(InheritedTypeCollectionChangedMessage message)
        {
            // Messages for other types are ignored, so each node reacts only to its own type.
            if(message.TypeId.Equals(TypeId))
            {
                UpdateFromSource();
            }
        }

        private void OnTypeChangedMessage(TypeChangedMessage message)
        {
            if(message.TypeId.Equals(TypeId))
            {
                UpdateFromSource();
            }
        }

        protected override void UpdateFromSourceCore(bool initializing)
        {
            base.UpdateFromSourceCore(initializing);
            UpdateTypeFromSource(initializing);
            UpdateNodesFromSource(initializing);
        }

        private void UpdateTypeFromSource(bool initializing)
        {
            using (NewUpdateFromSourceScope())
            {
                // During initialization, the metadata passed to the constructor is used as is.
                // Later refreshes fetch it again by TypeId.
                if(!initializing)
                {
                    Type = DataSource.GetTypeMetadata(TypeId);
                }
                DisplayName = Type.DisplayName;
            }
        }

        private void UpdateNodesFromSource(bool initializing)
        {
            IEnumerable<ITypeMetadata> nodes;
            using (NewUpdateFromSourceScope())
            {
                nodes = DataSource.GetInheritedTypes(TypeId).OrderBy(x => x.TypeName);
                // Existing children are matched by type id. Types with no matching child get new
                // nodes that share this node's navigator.
                Nodes.SynchronizeVMWith(nodes,
                                        (src, dst) => src.Id.Equals(dst.TypeId),
                                        (src) => new TreeNode(TypeNavigator, src));
            }
        }
    }
}

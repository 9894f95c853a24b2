/*
 * A tree node for navigation views, holding a display name that raises change notification, a
 * fixed value and a list of child nodes; equality and hashing depend only on the identity Guid, so
 * Name, Value and Children are ignored.
 */
using System;
using System.Collections.Generic;
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.UI.ViewModels.Abstracts
{
    public class NavigationNodeModel : ObservableObject
    {
        private readonly Guid identity;
        private string name;

        public NavigationNodeModel(
            Guid identity,
            string name,
            object value,
            IEnumerable<NavigationNodeModel> children)
        {
            this.identity = identity;
            Name = name;
            Value = value;
            // Copies the children into a new list, so later changes to the passed sequence are not
            // seen; a null sequence makes the List constructor throw ArgumentNullException.
            Children = new List<NavigationNodeModel>(children);
        }

        public string Name
        {
            get => name;
            set => SetAndNotify(ref name, value, nameof(Name));
        }

        public object Value { get; }

        public IList<NavigationNodeModel> Children { get; }

        public override bool Equals(object obj)
        {
            if (!(obj is NavigationNodeModel other))
                return false;

            return Equals(other);
        }

        private bool Equals(NavigationNodeModel other)
        {
            return identity.Equals(other.identity);
        }

        public override int GetHashCode()
        {
            return identity.GetHashCode();
        }
    }
}

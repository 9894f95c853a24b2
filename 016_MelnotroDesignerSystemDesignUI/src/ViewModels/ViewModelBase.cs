using System;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;
using Infrastructure.Messaging.Implementation;
using Infrastructure.Messaging.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.ViewModels
{
    /// <summary>
    /// Represents base view model implementation.
    /// </summary>
    public class ViewModelBase : ObservableObject, IViewModel
    {
        private IMessenger messenger;

        /// <summary>
        /// Creates <see cref="ViewModelBase"/>.
        /// </summary>
        public ViewModelBase() : this(null)
        {
        }

        /// <summary>
        /// Creates <see cref="ViewModelBase"/>.
        /// </summary>
        public ViewModelBase(IMessenger messenger)
        {
            // A null messenger is allowed and makes the Messenger property fall back to the shared
            // default.
            Messenger = messenger;
        }

        /// <summary>
        /// View model title.
        /// </summary>
        public virtual string Title { get; set; }

        /// <summary>
        /// Indicates that view model has been modified.
        /// </summary>
        public virtual bool IsModified { get; protected set; }

        /// <summary>
        /// Gets or sets <see cref="IMessenger"/> instance.
        /// </summary>
        protected IMessenger Messenger
        {
            // Resolved on every access, so a view model built without its own messenger always
            // talks to the shared default instance.
            get { return messenger ?? global::Infrastructure.Messaging.Implementation.Messenger.Default; }
            set { messenger = value; }
        }

        /// <summary>
        /// Handles initialization command.
        /// </summary>
        public virtual void Initialize(object options)
        {
        }

        /// <summary>
        /// Get expected type.
        /// </summary>
        public virtual Type ExpectedType => typeof(object);

        /// <summary>
        /// Get result of view model editing.
        /// </summary>
        public virtual object GetResult()
        {
            // The base view model yields no result; derived view models override this.
            return null;
        }
    }
}

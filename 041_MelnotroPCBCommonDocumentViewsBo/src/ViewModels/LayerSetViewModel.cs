/*
 * Wraps a layer-set model for binding, showing its name with any leading '&' characters removed,
 * along with its locked and modified flags. Renames are checked by a validation callback given at
 * construction. Two wrappers are equal when their models compare equal with ==, and their hash
 * comes from the model.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    using System;
    using Infra;
    using Models;

    public class LayerSetViewModel : NotifyPropertyBase
    {
        private readonly LayerSetModel model;
        private readonly Func<string, string> validateLayersetName;

        public LayerSetViewModel(LayerSetModel model, Func<string, string> validateLayersetName)
        {
            this.model = model;
            this.validateLayersetName = validateLayersetName;
        }

        public LayerSetModel Model
        {
            get
            {
                return model;
            }
        }

        public virtual string Name
        {
            get
            {
                return model.Name?.TrimStart('&');
            }
            set
            {
                // Comparing against the trimmed name makes retyping the shown text a no-op: for a
                // model name "&Top", entering "Top" changes nothing. A locked set ignores every
                // rename without any error.
                if ((value == model.Name?.TrimStart('&')) || model.IsLocked)
                {
                    return;
                }

                // The callback returns an error message, where null or empty means the name is
                // accepted; any other text aborts the rename with an exception before the model
                // changes.
                string exceptionMessage = this.validateLayersetName(value);
                if (!string.IsNullOrEmpty(exceptionMessage))
                {
                    throw new InvalidLayersetException(exceptionMessage);
                }

                // The value is stored exactly as entered, so a leading '&' in the previous name is
                // not carried over.
                model.Name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public virtual bool IsLocked
        {
            get
            {
                return model.IsLocked;
            }
        }

        public virtual bool IsModified
        {
            get
            {
                return model.IsModified;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool Equals(object obj)
        {
            return model == (obj as LayerSetViewModel)?.model;
        }

        public override int GetHashCode()
        {
            return this.model.GetHashCode();
        }

        /// <summary>
        /// IsModified only reads the model, so code that changes the model's modified state calls
        /// this to refresh bindings.
        /// </summary>
        internal void RaiseIsModifiedChanged()
        {
            RaisePropertyChanged("IsModified");
        }

        private class InvalidLayersetException : Exception
        {
            public InvalidLayersetException(string message) : base(message)
            {
            }
        }
    }
}

/*
 * Wraps a view configuration model for binding, passing its name, index and edit flag through, and
 * treats two configurations as equal when their indexes match. A subclass stands for an unsaved
 * active configuration with no model behind it.
 */
using System;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class ViewConfigurationViewModel : NotifyPropertyBase
    {
        private readonly ViewConfigurationModel model;

        public ViewConfigurationViewModel(ViewConfigurationModel model)
        {
            this.model = model;
        }

        internal ViewConfigurationModel Model => model;

        public virtual string Name
        {
            get { return model.Name; }
            set
            {
                // An unchanged name neither writes the model nor raises a change.
                if (value == model.Name)
                    return;
                model.Name = value;
                RaisePropertyChanged("Name");
            }
        }

        public virtual int Index => model.Index;

        public virtual bool CanEdit => model.CanEdit;

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            var anotherViewModel = obj as ViewConfigurationViewModel;
            // A non-configuration object yields null on the left, so the result is false.
            return anotherViewModel?.Index == Index;
        }

        public override int GetHashCode()
        {
            return (Index).GetHashCode();
        }
    }

    public class ActiveNotSavedConfigurationViewModel : ViewConfigurationViewModel
    {
        /// <summary>
        /// Built with a null model, so Name, Index and CanEdit are overridden and never read it,
        /// while Model returns null.
        /// </summary>
        public ActiveNotSavedConfigurationViewModel()
            : base(null)
        {

        }

        public override string Name
        {
            get { return "Custom Configuration"; }
            set { throw new InvalidOperationException("Cannot change name of configuration"); }
        }

        /// <summary>
        /// With -1, it equals any other configuration that reports index -1.
        /// </summary>
        public override int Index => -1;

        public override bool CanEdit => false;
    }
}

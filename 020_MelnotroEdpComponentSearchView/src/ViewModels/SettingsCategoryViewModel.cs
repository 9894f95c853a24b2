/*
 * Represents one editable node in a category tree, with a display name, parent Guid,
 * sub-categories and a template selection. Renaming goes through EditValue, which the view binds
 * and validates through IDataErrorInfo. A commit copies EditValue into DisplayValue only when the
 * last validation left no error, which raises DisplayValueEdited; a cancel restores EditValue from
 * DisplayValue. Entering and leaving edit mode raise OnValueEditStarted and OnEditModeExit.
 * IsUpdated compares the current name, parent and templates with the values captured at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels 
{
	[DebuggerDisplay("{DisplayValue}, selected: {IsSelected}")]
	public class SettingsCategoryViewModel : NotifyPropertyChangedBase, IIndexedValue, IDataErrorInfo
    {
        /// <summary>
        /// Returns false and puts a message in errorMessage when the category's current state is
        /// invalid; that message becomes Error.
        /// </summary>
        public delegate bool ValidateFunction(SettingsCategoryViewModel value, out string errorMessage);

        public event EventHandler DisplayValueEdited;
        public event EventHandler OnEditModeExit;
        public event EventHandler OnValueEditStarted;

        private readonly ValidateFunction validate;

        private bool isVisible = true;

        private bool isExpanded = true;

        private bool isBeingEdited;

        private string originalDisplayValue;

        private string originalParentGuid;

        private bool isSelected;

        private string displayValue;

        /// <summary>
        /// The Enter and cancel commands set this to true; this class never sets it back to false.
        /// </summary>
        public bool EditFinishedByEscOrEnter { get; set; }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { Set(ref isExpanded, value); }
        }

        public bool IsVisible
        {
            get { return isVisible; }
            set { Set(ref isVisible, value); }
        }

        public bool IsBeingEdited
        {
            get { return isBeingEdited;}
            // The edit events are raised on every assignment, including one that repeats the
            // current value.
            set
            {
                Set(ref isBeingEdited, value);
                if (value)
                {
                    NotifyEditStarted();
                }
                else
                {
                    NotifyEditFinished();
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                Set(ref isSelected, value);
                // Deselecting an item that is being edited and passes validation leaves edit mode
                // without committing, so DisplayValue keeps its old text.
                if (!isSelected && IsBeingEdited && IsNoErrors)
                {
                    IsBeingEdited = false;
                }
            }
        }

        public ImageSource Image { get; }

        public object Id { get; }

        public string Guid { get; }


        public string ParentGuid { get; private set; }

        public string DisplayValue
        {
	        get { return displayValue; }
	        set
	        {
		        SetAndRun(ref displayValue, value, () => DisplayValueEdited?.Invoke(this, EventArgs.Empty));
	        }
        }

        public string EditValue { get; set; }

        public ObservableCollectionEx<SettingsCategoryViewModel> SubCategories { get; private set; }

        public bool IsNew { get; }

        public int Index { get; set; }
        
        public ICommand BeginEditCommand { get; }
        public ICommand EndEditCommand { get; }
        public ICommand EditedItemEnterCommand { get; }
        public ICommand CancelEditCommand { get; }

        /// <summary>
        /// New categories never count as updated; others count as updated if the name, parent Guid
        /// or template selection differs from its constructed value.
        /// </summary>
        public bool IsUpdated =>
            !IsNew && (!string.Equals(DisplayValue, originalDisplayValue) ||
                       !string.Equals(ParentGuid, originalParentGuid) ||
                       CategoryTemplatesModel.HasChanges);

        public SettingsCategoryTemplatesViewModel CategoryTemplatesModel { get; }

        public SettingsCategoryViewModel(string displayText, string guid, object id, string parentGuid, ValidateFunction validateFunction,
                                        ImageSource image, bool isNew, IList<string> selectedTemplatesIds, int index = 0)
        {
            Id = id;
            Guid = guid;
            Image = image;
            IsNew = isNew;
            Index = index;
            SubCategories = new ObservableCollectionEx<SettingsCategoryViewModel>();

            CategoryTemplatesModel = new SettingsCategoryTemplatesViewModel(selectedTemplatesIds, this);

            originalDisplayValue = displayText;
            originalParentGuid = parentGuid;
            validate = validateFunction;

            // Beginning an edit only sets IsBeingEdited; EditValue keeps whatever it last held.
            BeginEditCommand = new SimpleCommand(() => { IsBeingEdited = true; });
            EndEditCommand = new SimpleCommand(() =>
            {
                if (IsBeingEdited)
                {
                    CommitEdit();
                }
            });
            EditedItemEnterCommand = new SimpleCommand(() =>
            {
                EditFinishedByEscOrEnter = true;
                CommitEdit();
            });
            CancelEditCommand = new SimpleCommand(() =>
            {
                EditValue = DisplayValue;
                EditFinishedByEscOrEnter = true;
                IsBeingEdited = false;
            });
            // This is assigned after the commands are built; no handler can be attached yet, so
            // DisplayValueEdited reaches nobody here.
            DisplayValue = displayText;

            EditValue = DisplayValue;
            SetNewParent(parentGuid);
        }

        /// <summary>
        /// Does nothing while Error is non-empty, which leaves the item in edit mode so the user
        /// can correct the text.
        /// </summary>
        private void CommitEdit()
        {
            if (IsNoErrors)
            {
                DisplayValue = EditValue;
                IsBeingEdited = false;
            }
        }

        internal void NotifyEditFinished()
        {
            OnEditModeExit?.Invoke(this, EventArgs.Empty);
        }

        internal void NotifyEditStarted()
        {
            OnValueEditStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Matches if the upper-cased name contains the filter or any descendant matches. Contains
        /// is case-sensitive, so for "Pumps" the filter "PUM" matches but "pum" does not.
        /// </summary>
        public bool IsMatch(string filter)
        {
            return string.IsNullOrEmpty(filter) ||
                   DisplayValue.ToUpper().Contains(filter) ||
                   SubCategories.Any(s => s.IsMatch(filter));
        }

        /// <summary>
        /// Replaces the collection object instead of changing its contents; no property change is
        /// raised for SubCategories here.
        /// </summary>
        public void SetSubCategories(IEnumerable<SettingsCategoryViewModel> subCategories)
        {
            SubCategories = new ObservableCollectionEx<SettingsCategoryViewModel>(subCategories);
        }

        public void SetNewParent(string parentGuid)
        {
            ParentGuid = parentGuid;
        }

        /// <summary>
        /// Only "EditValue" is validated; every other column reports no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if ("EditValue" == columnName)
                {
                    return ValidateDisplayValue();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Stores the result in Error, so IsNoErrors reflects the latest validation; before any
        /// validation Error is null, which counts as no error.
        /// </summary>
        private string ValidateDisplayValue()
        {
            string message;
            if (!validate(this, out message))
            {
                Error = message;
            }
            else
            {
                Error = string.Empty;
            }
            return Error;
        }

     
        public string Error { get; private set; }
        public bool IsNoErrors
        {
            get
            {
                return string.IsNullOrEmpty(Error);
            }
        }
    }
}

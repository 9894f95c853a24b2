/*
 * Base view model for a layer editor. It holds the edited layer name and a validity flag, and
 * implements IDataErrorInfo by sending each column query to ValidateProperty. IsChanged is
 * computed on every read through GetIsChanged, so setters only raise its change notification.
 * Every hook here is empty or returns null or false, and derived editors override them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Mvvm;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class LayerEditorViewModel : ViewModelBase, IDataErrorInfo
    {
        private string layerName;
        private bool isValid;

        public string LayerName
        {
            get
            {
                return layerName;
            }
            set
            {
                layerName = value;
                RaisePropertyChanged("LayerName");
                RaisePropertyChanged("IsChanged");
                // Runs after both notifications, so an override sees the new name already stored.
                OnLayerNameSet();
            }
        }

        protected virtual void OnLayerNameSet()
        {
        }

        public bool IsValid
        {
            get
            {
                return isValid;
            }
            // IsChanged is raised again here because the derived GetIsChanged overrides report a
            // change only while IsValid is true.
            protected set
            {
                isValid = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        public string this[string columnName]
        {
            get { return ValidateProperty(columnName); }
        }

        public string Error
        {
            get { return null; }
        }

        protected virtual string ValidateProperty(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// Indentify if is layer pair editor
        /// </summary>
        public virtual bool IsLayerPairEditor
        {
            get { return false; }
        }

        public bool IsChanged
        {
            get { return GetIsChanged(); }
        }

        protected virtual bool GetIsChanged()
        {
            return false;
        }

        private List<string> errorList = new List<string>();
    }
}

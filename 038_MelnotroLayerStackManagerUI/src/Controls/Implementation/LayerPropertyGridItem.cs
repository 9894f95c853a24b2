namespace Melnotro.LayerStackManager.UI.Controls.Implementation
{
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.Infrastructure.Data;
    using System.ComponentModel;

    /// <summary>View model for a property entry in <see cref="LayerPropertyGrid" />.</summary>
    public class LayerPropertyGridItem : ObservableObject, IDataErrorInfo
    {
        #region Fields

        private string displayName;
        private bool canEdit;
        private object propertyValue;

        #endregion

        #region Construction and destruction

        /// <summary>
        /// layerId is required here, but LayerId exposes it as nullable.
        /// </summary>
        public LayerPropertyGridItem(LayerPropertyGrid layerPropertyGrid, LayerId layerId, IPropertyMetadata property)
        {
            this.LayerPropertyGrid = layerPropertyGrid;
            this.LayerId = layerId;
            this.Property = property;
        }

        #endregion

        #region Parameters

        private LayerPropertyGrid LayerPropertyGrid { get; }

        public LayerId? LayerId { get; }

        public IPropertyMetadata Property { get; }

        #endregion

        /// <summary>
        /// Null when the property has no unit preferences.
        /// </summary>
        public DimUnitId? StrictUnit => this.Property.DimUnitPreferences?.DimUnitId;

        /// <summary>Gets the localized, user-visible property name.</summary>
        public string DisplayName
        {
            get { return this.displayName; }
            private set { this.SetAndNotify(ref this.displayName, value); }
        }

        /// <summary>Gets a value indicating whether the user can edit the value.</summary>
        public bool CanEdit
        {
            get { return this.canEdit; }
            private set { this.SetAndNotify(ref this.canEdit, value); }
        }

        /// <summary>
        /// UpdateFromSource assigns the backing field directly, so a refresh does not write the
        /// value read from the grid back to it.
        /// </summary>
        private void OnPropertyValueChanged()
        {
            this.LayerPropertyGrid.SetPropertyValue(this.Property, this.PropertyValue);
        }

        /// <summary>Gets the property value.</summary>
        public object PropertyValue
        {
            get { return this.propertyValue; }
            set { this.SetAndNotify(ref this.propertyValue, value, nameof(this.PropertyValue), this.OnPropertyValueChanged); }
        }

        /// <summary>
        /// CanEdit is set before PropertyValue, so the value's change notification sees the
        /// current edit state.
        /// </summary>
        public void UpdateFromSource()
        {
            this.DisplayName = this.Property.ActualDisplayName;
            this.CanEdit = this.LayerPropertyGrid.CanEditProperty(this.Property);
            this.SetAndNotify(ref this.propertyValue, this.LayerPropertyGrid.GetPropertyValue(this.Property), nameof(this.PropertyValue));
        }

        #region IDataErrorInfo

        /// <summary>
        /// Only the PropertyValue column reports errors, and these come from the owning grid. The
        /// object-level Error is always null.
        /// </summary>
        string IDataErrorInfo.this[string columnName] => columnName == nameof(this.PropertyValue) ? this.LayerPropertyGrid.GetPropertyError(this.Property) : null;

        string IDataErrorInfo.Error => null;

        #endregion
    }
}

/*
 * Records one proposed change to a parameter as an original and a new name, value and existence,
 * plus system, visibility and enabled flags, all set through plain setters. The enabled flag
 * selects which side Value and Exists report, and the Is* predicates classify the change from
 * those fields: add, remove, value change or rename when enabled, and their disabled counterparts
 * when not. Revert copies the original existence and value back over the new ones.
 */
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ParameterChangeAdapter : IParameterChange
    {
        #region Fields

        readonly ParameterAdapter _parameter;
        private string _originalName;
        private bool _originalExists;
        private string _originalValue;
        private bool _isSystem;
        private string _newName;
        private bool _newExists;
        private string _newValue;
        private bool _visibleOnAdd;
        private bool _enabled;

        #endregion

        #region Constructors

        public ParameterChangeAdapter(ParameterAdapter parameter)
        {
            _parameter = parameter;
        }

        #endregion

        #region IParameterChange Members

        public IParameter GetParameter()
        {
            return _parameter;
        }

        public string GetOrigName()
        {
            return _originalName;
        }

        public void SetOrigName(string value)
        {
            _originalName = value;
        }

        public bool GetOrigExists()
        {
            return _originalExists;
        }

        public void SetOrigExists(bool value)
        {
            _originalExists = value;
        }

        public string GetOrigValue()
        {
            return _originalValue;
        }

        public void SetOrigValue(string value)
        {
            _originalValue = value;
        }

        public bool GetIsSystem()
        {
            return _isSystem;
        }

        public void SetIsSystem(bool value)
        {
            _isSystem = value;
        }

        public string GetNewName()
        {
            return _newName;
        }

        public void SetNewName(string value)
        {
            _newName = value;
        }

        public bool GetNewExists()
        {
            return _newExists;
        }

        public void SetNewExists(bool value)
        {
            _newExists = value;
        }

        public string GetNewValue()
        {
            return _newValue;
        }

        public void SetNewValue(string value)
        {
            _newValue = value;
        }

        public bool GetVisibleOnAdd()
        {
            return _visibleOnAdd;
        }

        public void SetVisibleOnAdd(bool value)
        {
            _visibleOnAdd = value;
        }

        public bool GetEnabled()
        {
            return _enabled;
        }

        public void SetEnabled(bool value)
        {
            _enabled = value;
        }

        #endregion

        #region IParameterChange Interface - not for public usage

        /// <summary>
        /// Only existence and value are restored; the new name is left as it was.
        /// </summary>
        public void Revert()
        {
            _newExists = _originalExists;
            _newValue = _originalValue;
        }

        /// <summary>
        /// A disabled change reports the original value, so it behaves as though no change were
        /// made.
        /// </summary>
        public string Value()
        {
            return _enabled ? _newValue : _originalValue;
        }

        public bool Exists()
        {
            return _enabled ? _newExists : _originalExists;
        }

        /// <summary>
        /// Uses Exists, so a disabled change never counts as an add: original false and new true
        /// gives IsAdd true when enabled, and IsDisabledAdd true instead when disabled.
        /// </summary>
        public bool IsAdd()
        {
            return (Exists() && !_originalExists);
        }

        public bool IsRemove()
        {
            return (!Exists() && _originalExists);
        }

        /// <summary>
        /// Value comparison ignores case, so "10k" to "10K" is not a value change; a parameter that
        /// did not originally exist never reports one.
        /// </summary>
        public bool IsValueChange()
        {
            return (_enabled && !string.Equals(_originalValue, _newValue, System.StringComparison.OrdinalIgnoreCase) && _originalExists);
        }

        public bool IsRename()
        {
            return (_enabled && !string.Equals(_originalName, _newName, System.StringComparison.OrdinalIgnoreCase) && _originalExists);
        }

        public bool IsDisabledAdd()
        {
            return (!_enabled && !_originalExists && _newExists);
        }

        public bool IsDisabledRemove()
        {
            return (!_enabled && _originalExists && !_newExists);
        }

        /// <summary>
        /// Unlike IsValueChange, this does not require the parameter to have existed originally.
        /// </summary>
        public bool IsDisabledValueChange()
        {
            return (!_enabled && !string.Equals(_originalValue, _newValue, System.StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Holds when name, value (both ignoring case) and existence are unchanged, whatever the
        /// enabled flag is.
        /// </summary>
        public bool IsNull()
        {
            return (string.Equals(_originalName, _newName, System.StringComparison.OrdinalIgnoreCase) && string.Equals(_originalValue, _newValue, System.StringComparison.OrdinalIgnoreCase) && _originalExists == _newExists);
        }

        #endregion
    }
}

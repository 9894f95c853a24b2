/*
 * Wraps a ParameterInfo as an IParameter owned by some adapter. Most getters read straight from
 * the ParameterInfo through UDMUtils.GetValueToReturn. Separate pending name, pending value and
 * formula-calculation state is held locally and set only through the not-for-public setters. The
 * static comparers define parameter sort order, and AreSameByNameValue gives the case-insensitive
 * identity that NetAdapter uses to drop duplicate parameters.
 */
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.Compilation.AdaptersUtils;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ParameterAdapter : BaseAdapter, IParameter
    {
        #region Public properties

        public ParameterInfo Parameter { get; }

        /// <summary>
        /// The adapter the parameter is exposed on; DM_OwnerDocument reads the document through it.
        /// </summary>
        protected BaseAdapter OwnerObject { get; }
        /// <summary>
        /// Falls back to OwnerObject, so it never needs a separate null check when no original
        /// owner was given; net parameters pass their source directive here.
        /// </summary>
        public BaseAdapter OriginalOwnerObject => originalOwnerObject ?? OwnerObject;

        #endregion

        #region Private fields
        private readonly BaseAdapter originalOwnerObject;
        private string newName;
        private string newValue;
        private bool calculatingFormula;
        #endregion

        #region Constructors

        public ParameterAdapter(Layer3Id id, ParameterInfo parameter, BaseAdapter ownerObject,
            BaseAdapter originalOwnerObject = null)
            : base(id)
        {
            Parameter = parameter;
            OwnerObject = ownerObject;
            this.originalOwnerObject = originalOwnerObject;
        }

        #endregion

        #region BaseAdapter

        internal override IDMObjectType ObjectType()
        {
            return IDMObjectType.eParameter;
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// The tie-break chain is base order, then name, then optionally blanket and connection
        /// counts, then value, unique id, owner document and location; each key is consulted only
        /// when all earlier ones tie.
        /// </summary>
        private static int Compare(ParameterAdapter parameter1, ParameterAdapter parameter2, bool withBlankets)
        {
            var res = BaseAdapter.Compare(parameter1, parameter2);
            if (res != 0)
                return res;

            res = Base.Utils.AlphaNumericComparatorFast.Instance.Compare(parameter1.DM_Name(), parameter2.DM_Name());
            if (res != 0)
                return res;

            if (withBlankets)
            {
                var directive1 = parameter1.OriginalOwnerObject as NetItemDirectiveAdapter;
                var directive2 = parameter2.OriginalOwnerObject as NetItemDirectiveAdapter;
                // The blanket and connection counts are compared only when both original owners
                // are directives; otherwise this step is skipped and value decides next.
                if (directive1 != null && directive2 != null)
                {
                    var dirObj1 = directive1.DirectiveObject;
                    var dirObj2 = directive2.DirectiveObject;
                    // Fewer blankets sort first: 1 blanket against 3 gives -2, so parameter1 comes
                    // before parameter2.
                    if ((res = dirObj1.GetBlanketsIds().Count - dirObj2.GetBlanketsIds().Count) != 0) return res;
                    if ((res = dirObj1.GetConnectionsIds().Count - dirObj2.GetConnectionsIds().Count) != 0) return res;
                }
            }

            res = Base.Utils.AlphaNumericComparatorFast.Instance.Compare(parameter1.DM_Value(), parameter2.DM_Value());
            if (res != 0)
                return res;

            res = Base.Utils.AlphaNumericComparatorFast.Instance.Compare(parameter1.DM_UniqueId(), parameter2.DM_UniqueId());
            if (res != 0)
                return res;

            res = CompareOwnerDocuments(parameter1, parameter2);
            if (res != 0)
                return res;

            return CompareLocations(parameter1, parameter2);
        }

        public static int Compare(ParameterAdapter parameter1, ParameterAdapter parameter2)
        {
            return Compare(parameter1, parameter2, false);
        }

        public static int CompareWithBlankets(ParameterAdapter parameter1, ParameterAdapter parameter2)
        {
            return Compare(parameter1, parameter2, true);
        }

        #endregion

        #region RT_Workspace.IDMObject Interface

        public override string DM_LongDescriptorString()
        {
            return ObjectsDescriptorsUtils.GetParameterDescriptor(DM_Name(), DM_Value(), DM_UniqueId());
        }

        public override string DM_ShortDescriptorString()
        {
            return DM_Name() + "=" + DM_Value();
        }

        public override IDocument DM_OwnerDocument()
        {
            return OwnerObject.DM_OwnerDocument();
        }

        public override TWorkspaceObjectId DM_ObjectKind()
        {
            return TWorkspaceObjectId.eParameterObject;
        }

        public override ISchDataObject GetSourceObject()
        {
            return Parameter.ParameterData;
        }

        public override TObjectId GetObjectId()
        {
            return TObjectId.eSchParameter;
        }

        #endregion

        #region RT_Workspace.IParameter Members

        public string DM_Name()
        {
            return UDMUtils.GetValueToReturn(Parameter.Name);
        }

        public string DM_ConfigurationName()
        {
            return UDMUtils.GetValueToReturn(Parameter.ConfigurationName);
        }

        public TParameterKind DM_Kind()
        {
            return TParameterKind.eParameter_String;
        }

        public string DM_Value()
        {
            return UDMUtils.GetValueToReturn(Parameter.Value);
        }

        /// <summary>
        /// A non-empty override raw value takes precedence over the stored raw value.
        /// </summary>
        public string DM_RawText()
        {
            return string.IsNullOrEmpty(Parameter.OverrideRawValue) ?
                UDMUtils.GetValueToReturn(Parameter.RawValue) :
                UDMUtils.GetValueToReturn(Parameter.OverrideRawValue);
        }

        public string DM_UniqueId()
        {
            return UDMUtils.GetValueToReturn(Parameter.UniqueId);
        }

        public string DM_Description()
        {
            return UDMUtils.GetValueToReturn(Parameter.Description);
        }

        public string DM_NewName()
        {
            return UDMUtils.GetValueToReturn(newName);
        }

        public string DM_NewValue()
        {
            return UDMUtils.GetValueToReturn(newValue);
        }

        public bool DM_CalculatingFormula()
        {
            return calculatingFormula;
        }

        public IDMObject DM_OriginalOwner()
        {
            return OriginalOwnerObject;
        }

        public bool DM_Visible()
        {
            return Parameter.IsVisible;
        }

        /// <summary>
        /// Updates both the model value and, when present, the underlying schematic parameter text,
        /// so the two stay in agreement.
        /// </summary>
        public void DM_SetValue(string value)
        {
            Parameter.SetValue(value);
            Parameter.ParameterData?.SetText(value);
        }

        public bool DM_IsVirtual()
        {
            return Parameter.IsVirtual;
        }

        public bool DM_GetAllowLibrarySynchronize()
        {
            return Parameter.AllowLibSync;
        }

        #endregion

        #region RT_Workspace.IParameter Interface - not for public usage

        /// <summary>
        /// These setters only record pending state for DM_NewName, DM_NewValue and
        /// DM_CalculatingFormula; they do not touch Parameter.
        /// </summary>
        public void DM_SetNewName(string value)
        {
            newName = value;
        }

        public void DM_SetNewValue(string value)
        {
            newValue = value;
        }

        public void DM_SetCalculatingFormula(bool value)
        {
            calculatingFormula = value;
        }

        public bool DM_GetAllowDatabaseSynchronize()
        {
            return Parameter.AllowDbSync;
        }

        #endregion

        #region Public methods

        public bool AreSameByNameValue(ParameterAdapter other)
        {
            return AreSameByNameValue(other.DM_Name(), other.DM_Value());
        }

        /// <summary>
        /// Both name and value must match, each ignoring case, so "Class=A" equals "CLASS=a" but
        /// not "Class=B".
        /// </summary>
        public bool AreSameByNameValue(string name, string value)
        {
            var isSameName = string.Equals(DM_Name(), name, System.StringComparison.OrdinalIgnoreCase);
            var isSameValue = string.Equals(DM_Value(), value, System.StringComparison.OrdinalIgnoreCase);
            return isSameName && isSameValue;
        }

        #endregion
    }
}

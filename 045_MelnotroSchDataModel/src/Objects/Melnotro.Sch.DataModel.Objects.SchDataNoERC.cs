/*
 * Keeps the settings of a graphical marker that suppresses error checks: orientation, symbol, an
 * active flag, a suppress-all flag, the set of error kinds to suppress and an array of connection
 * pairs to suppress. CopyFieldsTo transfers these to another ISchDataNoERC, and SetDefault resets
 * them to a preset.
 */
using Melnotro.Sch.DataModel.Objects.Types;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using Consts = RT_Workspace.Consts;


namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataNoERC : SchDataGraphicalObject, ISchDataNoERC, ISchDataGraphicalObject, ISchDataContainer,
        ISchDataObject
    {
        /// <summary>
        /// Created in the constructor and never replaced, so copies assign into the existing array
        /// instead of sharing it.
        /// </summary>
        private ISchDataConnectionPairArray connectionPairsToSuppress;

        /// <summary>
        /// A value passed by ref into SetErrorKindSetToSuppress and stored by assignment.
        /// </summary>
        private TErrorKindSet errorKindSetToSuppress;

        private bool isActive;

        private TRotationBy90 orientation;

        private bool suppressAll;

        private TNoERCSymbol symbol;

        public SchDataNoERC(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            this.connectionPairsToSuppress = new SchDataConnectionPairArray();
        }

        public ISchDataConnectionPairArray GetConnectionPairsToSuppress()
        {
            return this.connectionPairsToSuppress;
        }

        public TErrorKindSet GetErrorKindSetToSuppress()
        {
            return this.errorKindSetToSuppress;
        }

        public bool GetIsActive()
        {
            return this.isActive;
        }

        public TRotationBy90 GetOrientation()
        {
            return this.orientation;
        }

        public bool GetSuppressAll()
        {
            return this.suppressAll;
        }

        public TNoERCSymbol GetSymbol()
        {
            return this.symbol;
        }

        /// <summary>
        /// The value is only read and stored; the caller's variable is not changed.
        /// </summary>
        public void SetErrorKindSetToSuppress(ref TErrorKindSet argValue)
        {
            this.errorKindSetToSuppress = argValue;
        }

        public void SetIsActive(bool argValue)
        {
            this.isActive = argValue;
        }

        public void SetOrientation(TRotationBy90 argValue)
        {
            this.orientation = argValue;
        }

        public void SetSuppressAll(bool argValue)
        {
            this.suppressAll = argValue;
        }

        public void SetSymbol(TNoERCSymbol argValue)
        {
            this.symbol = argValue;
        }

        /// <summary>
        /// The suppressed error-kind set is copied here; the connection pairs are copied into
        /// the destination's array.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            if (!(argDataObject is ISchDataNoERC schDataNoERC))
            {
                return;
            }

            schDataNoERC.GetConnectionPairsToSuppress().Assign(this.connectionPairsToSuppress);
            // A local copy is passed by ref because the setter takes a ref argument, which keeps
            // this object's own field out of the callee's reach.
            TErrorKindSet errorKindSet = this.errorKindSetToSuppress;
            schDataNoERC.SetErrorKindSetToSuppress(ref errorKindSet);
            schDataNoERC.SetIsActive(this.isActive);
            schDataNoERC.SetOrientation(this.orientation);
            schDataNoERC.SetSuppressAll(this.suppressAll);
            schDataNoERC.SetSymbol(this.symbol);
        }

        /// <summary>
        /// The preset turns suppression on fully: active, suppress all, every connection pair set,
        /// and the error kinds taken from the suppressible-kinds constant, together with a
        /// 90-degree rotation, the cross symbol and the directive colour preference.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.orientation = TRotationBy90.eRotate90;
            this.symbol = TNoERCSymbol.eNoERC_Cross;
            this.isActive = true;
            this.suppressAll = true;
            this.connectionPairsToSuppress.SetValueToAll(true);
            this.errorKindSetToSuppress = new TErrorKindSet(Consts.cErrorKindSetCanSuppress);
            this.SetColor(SchDataColorPreferences.Instance.GetDirective());
        }

        public override bool HandleNeeded()
        {
            return true;
        }
    }
}

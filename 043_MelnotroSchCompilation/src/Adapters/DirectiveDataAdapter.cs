/*
 * Stores a directive's settings on behalf of a directive net item: color, active state,
 * orientation, the suppression strings, the suppress-all flag and the symbol. Each value is kept
 * in a field that starts at its type's default (zero, false or null) until its setter is called.
 * Location is the one value not stored here. Setting it calls SetLocation on the net item, and
 * reading it builds a new TLocation from the item's current X and Y on each call, so it always
 * reflects the net item's position.
 */
using Rt_Schematic;
using rt_basic;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class DirectiveDataAdapter : IDirectiveData
    {
        private readonly NetItemDirectiveAdapter netItem;
        private uint color;
        private bool isActive;
        private TRotationBy90 orientation;
        private string strConnectionPairsToSuppress;
        private string strErrorKindSetToSuppress;
        private string strSuppressableErrors;
        private bool suppressAll;
        private TNoERCSymbol symbol;

        public DirectiveDataAdapter(NetItemDirectiveAdapter netItem)
        {
            this.netItem = netItem;
        }

        public void DM_SetColor(uint value)
        {
            color = value;
        }

        public void DM_SetIsActive(bool value)
        {
            isActive = value;
        }

        public void DM_SetOrientation(TRotationBy90 value)
        {
            orientation = value;
        }

        public void DM_SetStrConnectionPairsToSuppress(string value)
        {
            strConnectionPairsToSuppress = value;
        }

        public void DM_SetStrErrorKindSetToSuppress(string value)
        {
            strErrorKindSetToSuppress = value;
        }

        public void DM_SetStrSuppressableErrors(string value)
        {
            strSuppressableErrors = value;
        }

        public void DM_SetSuppressAll(bool value)
        {
            suppressAll = value;
        }

        public void DM_SetSymbol(TNoERCSymbol value)
        {
            symbol = value;
        }

        public void DM_SetLocation(TLocation value)
        {
            netItem.SetLocation(value);
        }

        public uint DM_GetColor()
        {
            return color;
        }

        public bool DM_GetIsActive()
        {
            return isActive;
        }

        public TRotationBy90 DM_GetOrientation()
        {
            return orientation;
        }

        public string DM_GetStrConnectionPairsToSuppress()
        {
            return strConnectionPairsToSuppress;
        }

        public string DM_GetStrErrorKindSetToSuppress()
        {
            return strErrorKindSetToSuppress;
        }

        public string DM_GetStrSuppressableErrors()
        {
            return strSuppressableErrors;
        }

        public bool DM_GetSuppressAll()
        {
            return suppressAll;
        }

        public TNoERCSymbol DM_GetSymbol()
        {
            return symbol;
        }

        /// <summary>
        /// Returns a fresh struct on each call, so changing the result does not move the net item;
        /// only DM_SetLocation does.
        /// </summary>
        public TLocation DM_GetLocation()
        {
            return new TLocation
            {
                X = netItem.DM_LocationX(),
                Y = netItem.DM_LocationY()
            };
        }

        public INetItem DM_GetDirective()
        {
            return netItem;
        }
    }
}

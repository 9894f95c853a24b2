/*
 * Abstract contract for a link between nets: attaching and detaching it, its from and to nets, and
 * board membership.
 */
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
    public abstract class NCConnectionBase
    {
        public abstract void Connect();
        public abstract void Disconnect();
        public abstract IEnumerable<NCNet> Nets { get; }
        public abstract bool IsOnBoard(NCBoard b);
        public abstract NCNet FromNet { get; }
        public abstract NCNet ToNet { get; }
    }
}

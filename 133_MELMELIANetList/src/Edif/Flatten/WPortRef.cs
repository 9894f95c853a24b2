/*
 * One net connection: a port plus the instance path to it. Clone shares the port but copies the
 * path.
 */
namespace MELMELIA.NetList.Edif.Flatten
{
    internal class WPortRef
    {
        public WPortRef(WPort port, WInstance instance)
        {
            Port = port;
            Instance = instance;
        }

        public WPort Port { get; }
        public WInstance Instance { get; set; }

        public WPortRef Clone() => new WPortRef(Port, Instance.Clone());

        public override string ToString() => $"%{Instance}.{Port}";
    }
}

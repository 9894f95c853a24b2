/*
 * Generic holder of six slots, one per CTMode, serialized by protobuf without running the
 * constructor.
 */
namespace MELMELIA.Runtime.Circuit
{
    using MELMELIA.ConnectionTest;

    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
    public class ConnTestArray<T> where T : class
    {
        private readonly T[] m_connTest;

        public ConnTestArray()
        {
            m_connTest = new T[6];
        }

        public T this[CTMode mode]
        {
            get
            {
                // The mode is cast to int and used as the array index, so a mode outside 0 to 5
                // throws IndexOutOfRangeException.
                return m_connTest[(int)mode];
            }
            set
            {
                m_connTest[(int)mode] = value;
            }
        }
    }
}

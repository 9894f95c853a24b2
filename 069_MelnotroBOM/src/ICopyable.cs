namespace Melnotro.BOM
{
    /// <summary> Interface for classes that can be copied. </summary>
    public interface ICopyable<T>
    {
        /// <summary> Default assignment, used by (Memberwise) Clone method. </summary>
        /// <param name="other"> source object </param>
        void Assign(T other);

        /// <summary> Assign content of another object of the same type to this. </summary>
        /// <param name="source"> object to assign from </param>
        void CopyFrom(T source);

        /// <summary> Assign content of this object to another one. </summary>
        /// <param name="destination"> object to assign to </param>
        void CopyTo(T destination);
    }
}

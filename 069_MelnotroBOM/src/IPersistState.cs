namespace Melnotro.BOM
{
    /// <summary> Interface for classes which can serialize their content into an opaque structure. </summary>
    public interface IPersistState
    {
        /// <summary> Create an opaque object which contains internal class’s state, like managed/unmanaged part choices, and can be serialized/deserialized. </summary>
        /// <returns> Opaque structure which can be serialized and deserialized by some external mechanism. </returns>
        object GetState();
        
        /// <summary> Apply a deserialized state back to the object which created the state in the first place. </summary>
        /// <param name="state"> Value previously returned from GetState. Action may throw an exception if state doesn’t make sense. </param>
        void RestoreState(object state);
    }
}

namespace RT_ProfilerInterfaces
{
    /// <summary> Constants </summary>
    public class Consts
    {
        /// <summary>
        /// Explicit parameterless constructor; the class has no other members.
        /// </summary>
        public Consts()
        {
        }
    }
}

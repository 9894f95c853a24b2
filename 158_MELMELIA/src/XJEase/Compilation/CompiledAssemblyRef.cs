/*
 * Holds at most one CompiledAssembly and keeps its reference count in step: setting a new value
 * releases the old one and takes the new one, and Clear releases whatever was held.
 */
namespace MELMELIA.XJEase.Compilation
{
    internal class CompiledAssemblyRef
    {
        public bool IsSet => m_assembly != null;

        public void Set(CompiledAssembly value)
        {
            // Setting the same instance again returns early, so it is neither released nor taken a
            // second time.
            if (ReferenceEquals(m_assembly, value))
                return;

            m_assembly?.Release();
            m_assembly = value;
            value?.Take();
        }

        public void Clear()
        {
            Set(null);
        }

        public static implicit operator CompiledAssembly(CompiledAssemblyRef reference)
        {
            return reference.m_assembly;
        }

        public override string ToString()
        {
            return m_assembly == null ? "(Unset)" : m_assembly.ToString();
        }


        private CompiledAssembly m_assembly;
    }
}

using System.IO;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// What a SET statement does with a pin or bus: drive a value (Write), release it to an input
    /// (Input), read it (Read), release it and read it (InputRead), read back what it drives
    /// (OutputRead), or set the value it is driven with by default (Drive).
    /// </summary>
    public enum SetAccessType
    {
        None,
        Write,
        Input,
        Read,
        InputRead,
        OutputRead,
        Drive,
    }

    /// <summary>Opens a named resource of the compiled code, or returns null when it has none.</summary>
    public delegate Stream ResourceOpener(string name);
}

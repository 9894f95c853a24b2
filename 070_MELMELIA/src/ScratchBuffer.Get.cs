internal static partial class ScratchBuffer
{
    /// <summary>
    /// Next of this thread's rotating native string buffers, created on first use, so a few
    /// results can be alive at once without allocating per call.
    /// </summary>
    internal static unsafe STRINGBUF* Get()
    {
        if (m_bufs == null)
            m_bufs = new nint[8];
        int index = m_next;
        m_next = (m_next + 1) % m_bufs.Length;
        if (m_bufs[index] == 0)
            m_bufs[index] = (nint)Module1.stringBufCreate(256);
        return (STRINGBUF*)m_bufs[index];
    }
}

/*
 * Per-thread scratch storage: each thread has its own pointer-sized integer array and next index.
 */
using System;

internal static partial class ScratchBuffer
{
    [ThreadStatic]
    private static nint[] m_bufs;

    [ThreadStatic]
    private static int m_next;

    static ScratchBuffer()
    {
    }
}

/*
 * Wraps a byte array with a read position; Left reports how many bytes remain unread.
 */
using System.Windows.Forms;

internal class ReadArrayInfo
{
    byte[] m_data;
    uint m_position;
    public uint Left
    {
        get
        {
            return (uint)(m_data.Length - m_position);
        }
    }

    public ReadArrayInfo(byte[] data)
    {
        m_data = data;
    }
}

// Host type of RT_ClientServerInterface that the parts refer to.
namespace RT_ClientServerInterface
{
    /// <summary>Document notification codes, by the names the document editors send them with.</summary>
    public enum DocUpdateNotifyCode
    {
        Document_DISPLAYED = 3,
        Document_SAVE_AS_LAYOUT = 4,
        Document_COMPILE = 7,
    }
}

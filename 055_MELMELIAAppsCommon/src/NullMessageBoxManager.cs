using MELMELIA.Controls.MsgBox;

namespace MELMELIA.AppsCommon
{
    /// <summary>Message box states that live only as long as the returned objects; nothing is stored.</summary>
    public class NullMessageBoxManager : IMessageBoxManager
    {
        public MessageBoxSetting Get(object id) => new MessageBoxSetting { Id = id?.ToString() };

        public IMessageBoxCheckStateProvider GetSimpleStateProvider(object id, PopupWindowType windowType) => new SingleUseStateProvider();

        public IMessageBoxCheckStateProvider GetStickyStateProvider(object id, PopupWindowType windowType) => new SingleUseStateProvider();

        public void Save()
        {
        }

        public void Clear()
        {
        }
    }
}

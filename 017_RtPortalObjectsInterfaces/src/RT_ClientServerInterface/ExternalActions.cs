// Host API (RT_ClientServerInterface) types the search parts call, declared from their call sites.
namespace RT_ClientServerInterface
{
    /// <summary>
    /// A host action (menu/toolbar item) that a plug-in can show and run.
    /// </summary>
    public interface IExternalActionItem
    {
        string GetCaption();

        bool GetEnabled();

        bool GetVisible();

        void Execute();
    }

    /// <summary>
    /// The actions of a host GUI tree (e.g. the workflows of a panel's menu).
    /// </summary>
    public interface IExternalActionItemList
    {
        int GetCount();

        IExternalActionItem GetActionItem(int argIndex);
    }
}

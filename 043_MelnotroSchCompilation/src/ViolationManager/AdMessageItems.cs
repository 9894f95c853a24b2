using System.Collections.Generic;
using RT_ClientServerInterface;

namespace Melnotro.Sch.Compilation.ViolationManager
{
    /// <summary>The detail tree of a message of the host's messages panel.</summary>
    public class AdMessageItemDetails : IDXPMessageItemDetails
    {
        public AdMessageSubItem RootItem { get; } = new AdMessageSubItem(string.Empty, 0, string.Empty, string.Empty);

        public IDXPMessageSubItem GetRootItem() => RootItem;
    }

    /// <summary>
    /// One line of a message's detail tree: a text with an image, the process run when it is
    /// clicked and that process's parameters, and the lines under it.
    /// </summary>
    public class AdMessageSubItem : IDXPMessageSubItem
    {
        private readonly List<AdMessageSubItem> subItems = new List<AdMessageSubItem>();

        public AdMessageSubItem(string description, int imageIndex, string callBackProcess, string callBackParameters)
        {
            Description = description;
            ImageIndex = imageIndex;
            CallBackProcess = callBackProcess;
            CallBackParameters = callBackParameters;
        }

        public string Description { get; }
        public int ImageIndex { get; }
        public string CallBackProcess { get; }
        public string CallBackParameters { get; }
        public IReadOnlyList<AdMessageSubItem> SubItems => subItems;

        public string GetCallBackParameters() => CallBackParameters;

        public void AddSubItem(AdMessageSubItem subItem) => subItems.Add(subItem);

        public void AddSubItem(string description, int imageIndex, string callBackProcess, string callBackParameters) =>
            subItems.Add(new AdMessageSubItem(description, imageIndex, callBackProcess, callBackParameters));

        public AdMessageSubItem GetItem(int index) => subItems[index];

        IDXPMessageSubItem IDXPMessageSubItem.GetItem(int index) => GetItem(index);
    }
}

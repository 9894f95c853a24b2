namespace MELMELIA.BsdlLibrary.Ui
{
    /// <summary>How a row of the info pane behaves when clicked.</summary>
    internal enum BsdlInfoListViewItemType
    {
        Default,
        /// <summary>A file or web address, opened in the dialog's editor.</summary>
        Link,
        /// <summary>A custom cell whose package file is found.</summary>
        ValidCustomCell,
        /// <summary>A custom cell whose package file is missing.</summary>
        InvalidCustomCell,
    }

    /// <summary>A row of the info pane.</summary>
    internal interface IBsdlListViewModel
    {
        BsdlInfoListViewItemType Type { get; }

        void Accept(IBsdlVisitor visitor);
    }

    internal interface IBsdlVisitor
    {
        void Visit(Controllers.BsdlInfoRow row);
    }
}

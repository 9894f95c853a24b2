/*
 * One reference entry that can be opened or copied to the clipboard. A web reference gets its URL
 * at construction. Other content types fetch it through the base loader when the export or copy
 * command first runs, and OnLoaded stores the loaded string as the URL. Both commands wait for
 * GetUrl and do nothing while the URL is still null.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto;
using Melnotro.SupplyChain.Views.Helpers;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class ReferenceViewModel : LoaderViewModelBase<string>
    {
        /// <summary>
        /// Shared completed task used by the web-reference constructor, whose URL is set directly.
        /// </summary>
        private static readonly Task<string> EmptyTask = Task.FromResult(string.Empty);
        private static readonly Func<Task<string>> EmptyTaskFunc = () => EmptyTask;

        public ReferenceViewModel(Func<Task<string>> resultTaskCreator, string caption, ReferenceContentType contentType, string fileName) : base(resultTaskCreator)
        {
            Caption = caption;
            ContentType = contentType;
            this.ExportCommand = new AsyncCommand(this.ExportExecuteAsync);
            this.CopyToClipboardCommand = new AsyncCommand(this.CopyToClipboardExecuteAsync);
        }

        public ReferenceViewModel(string caption, string uri) : this(EmptyTaskFunc, caption, ReferenceContentType.WebReference, uri)
        {
            Caption = caption;
            this.url = uri;
        }

        public string Caption { get; }
        public ReferenceContentType ContentType { get; }
        public ICommand ExportCommand { get; }
        public ICommand CopyToClipboardCommand { get; }

        private string url;

        public async Task GetUrl()
        {
            // Returns at once when the URL is already known or the entry is a web reference, so a
            // web reference never triggers a load.
            if (url != null || ContentType == ReferenceContentType.WebReference)
            {
                return;
            }

            // The wait cursor covers the whole load and is restored when the await finishes or
            // throws.
            using (new WaitCursor())
            {
                await LoadAsync();
            }
        }

        private void NavigateToUrl()
        {
            // Non-web content is handed to Process.Start to be opened by the operating system; a
            // web reference is opened as a Uri through UriUtils.
            if (ContentType != ReferenceContentType.WebReference)
            {
                System.Diagnostics.Process.Start(url);
            }
            else
            {
                UriUtils.NavigateUri(new Uri(url));
            }
        }

        private async Task ExportExecuteAsync()
        {
            await GetUrl();
            if (url != null)
            {
                NavigateToUrl();
            }
        }

        private async Task CopyToClipboardExecuteAsync()
        {
            await GetUrl();
            if (url != null)
            {
                // Puts the URL on the clipboard as Unicode text.
                Clipboard.SetData(DataFormats.UnicodeText, url);
            }
        }

        protected override void OnLoaded(string result)
        {
            url = result;
        }
    }
}

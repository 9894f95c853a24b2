/*
 * Lets a registered form accept a dropped file or mail-style attachment. Register turns on
 * dropping and hooks DragEnter and DragDrop. Both handlers pick the first dropped item whose name
 * has one of the semicolon-separated AcceptedFileExtensions; an empty list accepts any item. Items
 * come from a file-drop list or, when HandleAttachments is on and there is no such list, from the
 * first entry of a FileGroupDescriptorW stream. Each item carries an action that raises
 * FileDropped or AttachmentDropped. DragEnter only chooses the Copy or None effect, and only
 * DragDrop runs the action.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Win32;
using MELMELIA.IO;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    [ToolboxItemFilter("System.Windows.Forms"), ToolboxItem(true), DesignTimeVisible(true)]
    public class DocumentDragDropHandler : Component
    {
        [DefaultValue(""), Browsable(true), Category("Behavior")]
        public string AcceptedFileExtensions { get; set; } = "";

        [DefaultValue(false), Browsable(true), Category("Behavior")]
        public bool HandleAttachments { get; set; }

        [DefaultValue(true), Browsable(true), Category("Behavior")]
        public bool Enabled { get; set; } = true;

        public event EventHandler<FilenameEventArgs> FileDropped;
        public event EventHandler<AttachmentDroppedEventArgs> AttachmentDropped;

        private Form m_form;

        public DocumentDragDropHandler()
        {
        }

        public DocumentDragDropHandler(IContainer container)
        {
            // Adding the component to the container ties its disposal to that container.
            container.Add(this);
        }

        public void Register(Form form)
        {
            // Must be called before any drag reaches the form, because IsEnabled reads m_form.
            m_form = form;
            m_form.AllowDrop = true;
            m_form.DragEnter += Form_DragEnter;
            m_form.DragDrop += Form_DragDrop;
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks only if Register was called.
            if (m_form != null)
            {
                m_form.DragEnter -= Form_DragEnter;
                m_form.DragDrop -= Form_DragDrop;
            }

            base.Dispose(disposing);
        }

        private void Form_DragEnter(object sender, DragEventArgs e)
        {
            // The Copy cursor appears only when the handler is enabled and an acceptable item is
            // being dragged.
            e.Effect = IsEnabled() && GetDraggedFile(e) != null ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void Form_DragDrop(object sender, DragEventArgs e)
        {
            if (!IsEnabled())
                return;

            var file = GetDraggedFile(e);
            file?.FireEvent();
        }

        private DroppedFile GetDraggedFile(DragEventArgs e)
        {
            // Only the first match is used. Example: with "pdf;docx", dropping a.txt and b.pdf
            // picks b.pdf, and a.txt is ignored.
            return GetFiles(e.Data)
                .FirstOrDefault(f => string.IsNullOrEmpty(AcceptedFileExtensions)
                    || GetExtensions().Any(a => PathUtils.HasExtension(f.Filename, a)));
        }

        private IEnumerable<DroppedFile> GetFiles(IDataObject data)
        {
            // A FileDrop arrives as a string array, which this cast accepts; each file's action
            // raises FileDropped with its own path.
            var realFiles = data.GetData(DataFormats.FileDrop) as IEnumerable<string>;
            if (realFiles != null)
                return realFiles.Select(f => new DroppedFile(f, () => FileDropped?.Invoke(this, new FilenameEventArgs(f))));

            // Attachments are tried only when no file list is present and HandleAttachments is
            // set.
            if (HandleAttachments)
            {
                var stream = GetFileGroupDescriptorStream(data);
                if (stream != null)
                {
                    var fileGroupDescriptor = FileGroupDescriptorW.Deserialise(stream);
                    // Only the first descriptor entry is offered, even when several items are
                    // dragged.
                    if (fileGroupDescriptor.cItems > 0)
                    {
                        var filename = fileGroupDescriptor.fgd[0].cFileName;
                        return new[]{
                            new DroppedFile(filename, () =>
                            {
                                // The contents are read only when the action runs, that is on
                                // drop, not while the user is dragging.
                                var content = (MemoryStream)data.GetData("FileContents", true);
                                AttachmentDropped?.Invoke(this, new AttachmentDroppedEventArgs(filename, content));
                            })
                        };
                    }
                }
            }

            return Enumerable.Empty<DroppedFile>();
        }

        private static MemoryStream GetFileGroupDescriptorStream(IDataObject data)
        {
            return data.GetData("FileGroupDescriptorW") as MemoryStream;
        }

        private IEnumerable<string> GetExtensions()
        {
            // Example: "pdf;docx" gives "pdf" and "docx", and entries are used exactly as written.
            return AcceptedFileExtensions.Split(';');
        }

        private bool IsEnabled()
        {
            // Drops are refused when the component is off, when the form has no handle or is
            // disposed, or when its window is disabled, as happens while a modal dialog owns it.
            return Enabled && m_form.IsHandleCreated && !m_form.IsDisposed && User.IsWindowEnabled(m_form.Handle);
        }

        /// <summary>
        /// Pairs an item's name, used for extension matching, with the action that raises the right
        /// event for it.
        /// </summary>
        private class DroppedFile
        {
            public string Filename { get; }
            public Action FireEvent { get; }

            public DroppedFile(string filename, Action fireEvent)
            {
                Filename = filename;
                FireEvent = fireEvent;
            }

            public override string ToString()
            {
                return Filename;
            }
        }
    }
}

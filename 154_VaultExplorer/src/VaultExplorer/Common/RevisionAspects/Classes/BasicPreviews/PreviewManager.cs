/*
 * Hosts one placeholder control that shows either a text label or the preview for one file of a
 * released item revision. SetState stores the vault, path, revision and file type, then asks the
 * vault file cache asynchronously for the revision's cached files, passing those values in a
 * request context. OnRecieveResult reads the values back from that context, builds the local
 * cached path, and either shows the file through SetStatePreview or resets to a message.
 * SetStatePreview picks a preview type from the file extension, reuses previews cached per type,
 * and recreates 3D model previews on every call. Each new SetState, SetStatePreview or Reset
 * cancels the callback of the tracked request.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Melnotro;
using DXP;
using RT_IntegratedLibrary;
using System.Drawing;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.RevisionAspects.Utils;

namespace VaultExplorer.Common.RevisionAspects.Classes.BasicPreviews
{
    public class PreviewManager : IDisposable
    {
        #region characters in FileName
        /// <summary>
        /// Characters that are replaced by %XX when the expected cached file name is built. '%' is
        /// in the set, so a literal percent sign becomes "%25".
        /// </summary>
        private static readonly ISet<char> IllegalFileNameCharacters = new HashSet<char>("%\\/:*?\"<>|");
        #endregion
        private IEDMS_Vault vault;
        private string filePath;
        private string revisionGUID;
        private TULB_ReleasedFileType fileType;
        private IULB_ItemRevision revision;

        /// <summary>
        /// The latest cache request. ClearActiveRequest cancels its callback but keeps the
        /// reference.
        /// </summary>
        private IEDM_AsyncFileResult activeRequest;
        /// <summary>
        /// The single control handed to callers. Its children are swapped between labelNoPreview
        /// and the current preview's control.
        /// </summary>
        private UserControl placeHolderControl = new UserControl();
        private Label labelNoPreview;
        private bool isDisposed;
        /// <summary>
        /// Previews reused per type across files. The Model3D type is never stored here; its
        /// preview lives in current3DPreview.
        /// </summary>
        private Dictionary<PreviewType, IPreview> cachePreviews = new Dictionary<PreviewType, IPreview>();
        /// <summary>
        /// Replaced on every request. The handler is removed from the old callback first, so a late
        /// result from an earlier request no longer reaches OnRecieveResult.
        /// </summary>
        private AsyncCallbackDXP callbackGetCachedFiles = null;
        private IPreview current3DPreview = null;
        /// <summary>
        /// Passed only to PcbLib and SchLib previews, and only when they are created. Because
        /// previews are cached, changing it later does not reach previews that already exist.
        /// </summary>
        private IModelEditorSelectionManager selectionManager = null;

        public PreviewManager()
        {
            InitializeControls();
        }

        /// <summary>
        /// Returns main control
        /// </summary>
        /// <returns></returns>
        public UserControl GetControl()
        {
            return placeHolderControl;
        }

        private void InitializeControls()
        {
            this.labelNoPreview = new Label();
            this.labelNoPreview.ForeColor = Color.Black;
            this.labelNoPreview.Font = new Font(new FontFamily("Arial"), 10);
            this.labelNoPreview.Text = "No preview";
            this.labelNoPreview.AutoSize = false;
            this.labelNoPreview.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNoPreview.Dock = DockStyle.Fill;
            this.placeHolderControl.Paint += PlaceHolderControlPaint;
        }

        /// <summary>
        /// Draw boarder over control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlaceHolderControlPaint(object sender, PaintEventArgs e)
        {
            // Draws a solid border in the style's default border colour around the area being
            // painted.
            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, Style.DefaultBorderColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Set preview state. Receieving cache file, opening related file for a view
        /// </summary>
        /// <param name="vault"></param>
        /// <param name="filePath"></param>
        /// <param name="revisionID"></param>
        /// <param name="fileType"></param>
        /// <param name="revisionName"></param>
        public void SetState(IEDMS_Vault vault, string filePath, string revisionID, TULB_ReleasedFileType fileType, string revisionName = null)
        {
            // Cancels the earlier request so its result cannot replace the new state.
            ClearActiveRequest();

            this.vault = vault;
            this.filePath = filePath;
            this.revisionGUID = revisionID;
            this.fileType = fileType;
            revision = null;

            // A request is made only with a vault, a revision id and a non-blank path. Otherwise
            // Reset() shows the label with empty text.
            if (vault != null && revisionGUID != null && !string.IsNullOrWhiteSpace(filePath))
            {
                var ctx = IEDMS_VaultHelper.CreateAsyncContext(vault);

                // The context travels with the request; OnRecieveResult reads these values back
                // from the result, not from the fields.
                ctx.SetParameter("FilePath", filePath);
                ctx.SetParameter("FileType", Common.Utils.Helpers.ULB_ReleasedFileTypeToString(fileType));

                // Without a Name, OnRecieveResult derives the model name from the file path.
                if (!string.IsNullOrEmpty(revisionName))
                {
                    ctx.SetParameter("Name", revisionName);
                }

                // The label shows this text until the result arrives.
                Reset("Downloading preview...");

                revision = IEDMS_VaultHelper.ItemRevisionByGUID(vault, revisionGUID);
                if (revision != null)
                {
                    // The parent folder GUID is added only when the revision is found in the
                    // vault.
                    ctx.SetParameter("ParentFolderGUID", revision.GetFolderGUID());
                }

                if (callbackGetCachedFiles != null)
                {
                    callbackGetCachedFiles.OnRecieveResult -= OnRecieveResult;
                }

                callbackGetCachedFiles = new AsyncCallbackDXP();
                callbackGetCachedFiles.OnRecieveResult += OnRecieveResult;

                // The request uses an empty flag set. Its completion raises OnRecieveResult on the
                // new callback.
                activeRequest = IEDMS_VaultFileCacheHelper.GetCachedFilesForItemRevision(EDP.Utils.GetEDMS_VaultFileCache(), vault, revisionGUID, new TEDMS_VaultFlagSet(), callbackGetCachedFiles, ctx);
            }
            else
            {
                Reset();
            }
        }
        protected void ClearActiveRequest()
        {
            if (activeRequest != null)
            {
                activeRequest.CancelCallback();
            }
        }

        /// <summary>
        /// Checks path and name pattern
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pattern"></param>
        private void CheckPathAndPattern(ref string path, ref string pattern, string fileExtension)
        {
            // Rebuilds the path as folder + encoded name + extension. For example, the name "A/B"
            // with ".SchLib" becomes "A%2FB.SchLib". If that file does not exist, the first file
            // with the same extension found anywhere under the folder is used, and the name is
            // changed to that file's name without its extension.
            var folder = Path.GetDirectoryName(path);

            if (folder != null)
            {
                path = Path.Combine(folder, EncodeInvalidChars(pattern) + fileExtension);
            }

            string foundFile = null;
            if (!File.Exists(path) && TryFindFile(folder, fileExtension, true, out foundFile))
            {
                path = foundFile;
                pattern = Path.GetFileNameWithoutExtension(foundFile);
            }
        }

        /// <summary>
        /// Encode file name if it has got invalid chars
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string EncodeInvalidChars(string fileName)
        {
            StringBuilder sb = new StringBuilder(fileName.Length);
            foreach (var c in fileName)
            {
                if (IllegalFileNameCharacters.Contains(c))
                {
                    // Writes the character code as two hex digits, so ':' becomes "%3A".
                    sb.AppendFormat("%{0:X2}", (byte)c);
                }
                else
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Finding a file in a folder with the specific extension
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="fileExtension"></param>
        /// <param name="recursive"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool TryFindFile(string folderPath, string fileExtension, bool recursive, out string filePath)
        {
            // The search is recursive and takes the first match enumerated, so which file is
            // picked among several with the same extension depends on enumeration order.
            var pattern = "*" + fileExtension;
            var option = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            filePath = Directory.EnumerateFiles(folderPath, pattern, option).FirstOrDefault();

            return !string.IsNullOrEmpty(filePath);
        }

        /// <summary>
        /// Called when get cache files is completed. Parses the file name and path that are related to the selected revision.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRecieveResult(object sender, AsyncCallbackEventArgs e)
        {
            string errorMessage = string.Empty;
            bool isExist = false;
            string cachedFilePath = string.Empty;
            string name = string.Empty;

            var result = e.Result as IEDM_AsyncFileResult;

            if (result.GetResult().GetSuccess())
            {
                var fileType = result.GetContext().GetParameter("FileType", "");
                var localFileName = result.GetContext().GetParameter("FilePath", "");
                // The fallback name is computed from the local path even when the context has a
                // Name.
                name = result.GetContext().GetParameter("Name", GetModelNameFromFileName(localFileName));

                // For a cache folder F, a type string T and a file path P, this gives F\T\P. If P
                // is rooted, Path.Combine drops F and T.
                cachedFilePath = Path.Combine(result.GetResult().GetFilePath(), fileType, localFileName);
                var extension = Path.GetExtension(localFileName);
                CheckPathAndPattern(ref cachedFilePath, ref name, extension);
                Logger.Debug(" -- CachedFilePath ", cachedFilePath);

                isExist = File.Exists(cachedFilePath);
            }
            else
            {
                errorMessage = result.GetResult().GetMessage();
            }

            // A failed request and a missing file both end in Reset. A blank message is replaced
            // by "No Preview Available".
            if (isExist)
            {
                SetStatePreview(cachedFilePath, name);
            }
            else
            {
                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    errorMessage = "No Preview Available";
                }

                Reset(errorMessage);
            }
        }

        /// <summary>
        /// Shows preview with the specific parameters
        /// </summary>
        /// <param name="file"></param>
        /// <param name="modelName"></param>
        public void SetStatePreview(string file, string modelName)
        {
            // Cancels any pending cache request, so a direct call here is not overwritten later by
            // that request's result.
            ClearActiveRequest();

            if (File.Exists(file))
            {
                var extension = Path.GetExtension(file);
                var currnetPreviewType = Utils.Helpers.GetPreviewType(extension);

                IPreview preview = null;
                // Previews are looked up by type. A 3D preview is created again on every call
                // because it is never cached; the previous one is disposed.
                if (!cachePreviews.TryGetValue(currnetPreviewType, out preview))
                {
                    // CreatePreview returns null for SimModel and for types it does not list.
                    // Nothing is cached then, and the error below is shown.
                    preview = CreatePreview(currnetPreviewType);

                    // don't cache 3D model.
                    if (currnetPreviewType != PreviewType.Model3D && preview != null)
                    {
                        cachePreviews.Add(currnetPreviewType, preview);
                    }
                    else if (preview != null)
                    {
                        if (current3DPreview != null)
                        {
                            // Only one 3D preview exists at a time; the previous one is cleared
                            // and disposed before it is replaced.
                            DisposePreview(current3DPreview);
                        }

                        current3DPreview = preview;
                    }
                }

                if (preview != null)
                {
                    ShowView(preview);
                    preview.UpdateView(file, modelName);
                }
                else
                {
                    // On any error the placeholder keeps whatever it showed before.
                    EDMS.ShowError(string.Format("There is no preview for extension {0}; model name: {1}; fileName: {2}.", extension, modelName, file));
                }
            }
            else
            {
                EDMS.ShowError("File doesn't exist " + file);
            }
        }

        public void SetSelectionManager(IModelEditorSelectionManager value)
        {
            selectionManager = value;
        }

        public void ResetSelectionManager()
        {
            selectionManager = null;
        }

        /// <summary>
        /// Removes all controls and shows selected preview control
        /// </summary>
        /// <param name="preview"></param>
        protected virtual void ShowView(IPreview preview)
        {
            // Clear removes the previous control without disposing it, so cached previews keep
            // their controls for reuse.
            placeHolderControl.Controls.Clear();
            var mainPreviewControl = preview.GetControl();
            placeHolderControl.SuspendLayout();
            placeHolderControl.Controls.Add(mainPreviewControl);
            mainPreviewControl.Dock = DockStyle.Fill;
            placeHolderControl.ResumeLayout();
        }

        /// <summary>
        /// Maps each preview type to a new preview with its server name, "Sch" or "Pcb". SimModel
        /// and unlisted types yield null. Only the PcbLib and SchLib previews receive the selection
        /// manager.
        /// </summary>
        protected virtual IPreview CreatePreview(PreviewType currentPreviewType)
        {
            IPreview preview = null;

            switch (currentPreviewType)
            {
                case PreviewType.SchDoc:
                    preview = new PreviewSchDoc("Sch");
                    break;
                case PreviewType.PcbLib:
                    preview = new PreviewPcbLib("Pcb", this.selectionManager);
                    break;
                case PreviewType.SchLib:
                    preview = new PreviewSchLib("Sch", this.selectionManager);
                    break;
                case PreviewType.SimModel:
                    preview = null;
                    break;
                case PreviewType.Image:
                    preview = new PreviewImage();
                    break;
                case PreviewType.Html:
                    preview = new PreviewHtml();
                    break;
                case PreviewType.Rtf:
                    preview = new PreviewRichText();
                    break;
                case PreviewType.Model3D:
                    preview = new Preview3DModel("Pcb");
                    break;
                case PreviewType.LayerStack:
                    preview = new PreviewLayerStack("Pcb");
                    break;
                default:
                    break;
            }

            return preview;
        }

        /// <summary>
        /// Returns ModelName according to FilePath
        /// Example: ..\Parts\Capasitor.SchLib => ModelName = "Capasitor"
        /// </summary>
        /// <param name="input"> file path </param>
        /// <returns></returns>
        private string GetModelNameFromFileName(string input)
        {
            string modelName = "";
            if (Utils.Helpers.IsURL(input))
            {
                Uri uri;
                Uri.TryCreate(input, UriKind.Absolute, out uri);
                modelName = Path.GetFileName(uri.IsFile ? uri.LocalPath : uri.AbsolutePath);
            }
            else
            {
                modelName = Path.GetFileName(input);
            }

            modelName = Path.GetFileNameWithoutExtension(modelName);
            if (!string.IsNullOrEmpty(modelName))
            {
                modelName = Uri.UnescapeDataString(modelName);
            }

            return modelName;
        }

        private void DisposePreview(IPreview item)
        {
            // Clears the view before disposing. A preview that is not IDisposable has only its
            // control disposed, and only if that control is not already disposed or disposing.
            item.ClearView();

            IDisposable disposable = item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            else
            {
                var itemControl = item.GetControl();
                if (itemControl != null && !itemControl.IsDisposed && !itemControl.Disposing)
                {
                    itemControl.Dispose();
                }
            }
        }

        /// <summary>
        /// Only clears the views; the previews stay cached. The 3D preview is not touched here.
        /// </summary>
        protected void ClearCachedPreviews()
        {
            foreach (var item in cachePreviews.Values)
            {
                item.ClearView();
            }
        }

        /// <summary>
        /// Cancels the request, puts the label back in place of any preview and clears the cached
        /// previews' views. The default empty message leaves a blank label.
        /// </summary>
        public virtual void Reset(string errorMessage = "")
        {
            ClearActiveRequest();
            placeHolderControl.Controls.Clear();
            ClearCachedPreviews();
            labelNoPreview.Text = errorMessage;
            placeHolderControl.Controls.Add(labelNoPreview);
            labelNoPreview.Visible = true;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The isDisposed flag makes repeated calls do nothing. The callback handler is removed
            // even when disposing is false.
            if (!isDisposed)
            {
                if (callbackGetCachedFiles != null)
                {
                    callbackGetCachedFiles.OnRecieveResult -= OnRecieveResult;
                }

                if (disposing)
                {
                    // If the placeholder is already disposed or disposing, the previews are not
                    // disposed here and the cache is not emptied.
                    if (!placeHolderControl.IsDisposed && !placeHolderControl.Disposing)
                    {
                        placeHolderControl.Controls.Clear();

                        foreach (var item in cachePreviews.Values)
                        {
                            DisposePreview(item);
                        }

                        cachePreviews.Clear();

                        if (current3DPreview != null)
                        {
                            DisposePreview(current3DPreview);
                            current3DPreview = null;
                        }

                        placeHolderControl.Dispose();

                        ResetSelectionManager();
                    }
                }

                isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
